/*
 * Defines the multi-select, full-row grid listing controllers with a status image, name, address
 * and HTTPS flag, plus the column types and comparer behind it. Each column maps a Controller to a
 * cell value by switching on its own position, and gets a comparer built with the same position,
 * so sorting follows the field the column shows. Address sorting compares literal IP addresses
 * byte by byte rather than as text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using GaldaLor.Ontapi;
using GaldaLor.OM.Library.Dialogs;
using GaldaLor.Library.UserControls.Table;
using GaldaLor.OM.Library.UserControls.Table;
using System.Net;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Management.Controller.Credentials
{
    public class CredentialsTable : SSMTable<Controller>
    {
        /// <summary>
        /// Columns are added at positions 0 to 3, matching the position constants that
        /// getColumnValue and the comparer switch on, so adding or reordering columns must keep
        /// those constants in step.
        /// </summary>
        public CredentialsTable()
            : base()
        {

            this.Columns.Add(new CredentialsTableImageColumn(Properties.Resources.ConnectionStatusColumn, 0));
            this.Columns.Add(new CredentialsTableColumn(Properties.Resources.ControllerNameColumn, 1));
            this.Columns.Add(new CredentialsTableColumn(Properties.Resources.ControllerIPColumn, 2));
            this.Columns.Add(new CredentialsTableColumn(Properties.Resources.ControllerReqHttpsColumn, 3));
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.MultiSelect = true;
        }
        /// <summary>
        /// Binds the given rows through the base table's LoadData; the dialog calls this once,
        /// after loading completes.
        /// </summary>
        internal void fillTableInfo(List<Controller> controllerList)
        {
            this.LoadData(controllerList);
        }
        /// <summary>
        /// Image column with a fixed width no smaller than a 16-pixel status icon.
        /// </summary>
        internal class CredentialsTableImageColumn : SSMTableColumn<Controller>
        {
            internal const int StatusColumnPosition = 0;
            internal const int ImageSize = 16;

            public CredentialsTableImageColumn()
            {
                this.CellTemplate = new DataGridViewImageCell();
                this.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.MinimumWidth = ImageSize;
            }


            public CredentialsTableImageColumn(String header, int index)
                : this()
            {
                this.HeaderText = header;
                this.DisplayIndex = index;
                this.Comparer = new CredentialsTableComparer(index);

            }

            /// <summary>
            /// Only position 0 yields the connection status image; any other position falls back to
            /// the Delete image resource.
            /// </summary>
            public override object getColumnValue(Controller controller)
            {
                int index = this.Index;

                switch (index)
                {
                    case StatusColumnPosition:
                        return controller.GetConnectionStatusImage();
                    default:
                        return Properties.Resources.Delete;
                }
            }
        }
        internal class CredentialsTableColumn : SSMTableColumn<Controller>
        {
            internal const int NameColumnPosition = 1;
            internal const int IpColumnPosition = 2;
            internal const int RequiredHttpsColumnPosition = 3;

            public CredentialsTableColumn()
            {
                this.CellTemplate = new DataGridViewTextBoxCell();
            }

            public CredentialsTableColumn(String header, int index) : this()
            {
                this.HeaderText = header;
                this.DisplayIndex = index;
                this.Comparer = new CredentialsTableComparer(index);
             
            }

            /// <summary>
            /// Maps position 1 to the name, 2 to the address and 3 to the localized yes or no text
            /// for RequireHttps; any other position shows an empty string.
            /// </summary>
            public override object getColumnValue(Controller controller)
            {
                int index = this.Index;

                switch (index)
                {
                    case NameColumnPosition:
                        return controller.Name;
                    case IpColumnPosition:
                        return controller.Address;
                    case RequiredHttpsColumnPosition:
                        if (controller.RequireHttps)
                        {
                            return Properties.Resources.StringYES;
                        }
                        else
                        {
                            return Properties.Resources.StringNO;
                        }
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Sorts rows by the field of the column position it was built with; an unknown position
        /// makes every pair compare equal.
        /// </summary>
        internal class CredentialsTableComparer : SSMTableColumnComparer<Controller>
        {
            private int columeIndex = 0;
            public CredentialsTableComparer(int columnIndex)
            {
                this.columeIndex = columnIndex;
            }
            public override int Compare(Controller controller1, Controller controller2)
            {
                switch (columeIndex)
                {
                    case CredentialsTableColumn.NameColumnPosition:
                        return String.Compare(controller1.Name, controller2.Name);
                    case CredentialsTableColumn.IpColumnPosition:
                        // Addresses that are not literal IPs sort after literal IPs, by text.
                        IPAddress address1;
                        IPAddress address2;
                        bool parsed1 = IPAddress.TryParse(controller1.Address, out address1);
                        bool parsed2 = IPAddress.TryParse(controller2.Address, out address2);
                        if (parsed1 && parsed2)
                        {
                            return CompareIpAddress(address1, address2);
                        }
                        if (parsed1 != parsed2)
                        {
                            return parsed1 ? -1 : 1;
                        }
                        return String.Compare(controller1.Address, controller2.Address);
                    case CredentialsTableColumn.RequiredHttpsColumnPosition:
                        bool flag = controller1.RequireHttps;
                        // The flags compare as the texts False and True, so rows not requiring
                        // HTTPS sort first.
                        return String.Compare(flag.ToString(), controller2.RequireHttps.ToString());
                    case CredentialsTableImageColumn.StatusColumnPosition:
                        // Status sorts by image name, grouping rows with the same connection
                        // state.
                        return String.Compare(controller1.GetConnectionStatusImageName(),
                                                controller2.GetConnectionStatusImageName());
                    default:
                        return 0;
                }
            }
        }
        public static int CompareIpAddress(IPAddress address1, IPAddress address2)
        {
            byte[] bytes1 = address1.GetAddressBytes();
            byte[] bytes2 = address2.GetAddressBytes();

            int length1 = bytes1.Length;
            int length2 = bytes2.Length;
            int count = Math.Min(length1, length2);

            for (int i = 0; i < count; i++)
            {
                if (bytes1[i] != bytes2[i])
                {
                    // treat bytes as unsigned for comparison purposes
                    // cast is necessary to convert to int before subtraction
                    return (int)bytes1[i] - (int)bytes2[i];
                }
            }

            if (length1 != length2)
            {
                // Shorter array is then treated as low-numbered.
                return length1 - length2;
            }

            return 0;
        }
    }

}
