using System;
using System.Collections.Generic;
using System.Drawing;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Management.Controller.Credentials
{
    /// <summary>
    /// The three kinds of controller that are distinguished
    /// </summary>
    public enum ControllerType { SupportedGaldaLor, UnsupportedGaldaLor, NonGaldaLor }

    /// <summary>
    /// This class is used to encapsulate the Credentials values for a controller. 
    /// </summary>
    public class Controller : ICloneable
    {
        /// <summary>
        /// Image keys returned by GetConnectionStatusImageName. They are looked up in the image
        /// list, so they must match the keys used there.
        /// </summary>
        private const string connectionStatusValidImageName = "CHECK";
        private const string connectionStatusInvalidImageName = "CROSS";
            
        private ControllerType type;

        private string name;
        private string address;
        private string userid;
        private string password;
        private string domain;
        private bool requireHttps;

        private bool isConnectionValid;

        public ControllerType Type
        {
            get { return type; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Address
        {
            get { return address; }
        }

        /// <summary>
        /// Setting credentials does not revalidate. IsConnectionValid keeps its old value until
        /// validateConnection is called again.
        /// </summary>
        public string Userid
        {
            get { return userid; }
            set { userid = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        public bool RequireHttps 
        { 
            get { return requireHttps; } 
            set { requireHttps = value; }
        }

        /// <summary>
        /// Has the connection been validated with the supplied credentials?
        ///     true:   now valid
        ///     false:  not valid
        /// </summary>
        public bool IsConnectionValid
        {
            get { return isConnectionValid; } 
            set { isConnectionValid = value; }
        }

        /// <summary>
        /// Constructor used to create entries for all the controller and API agent such as the VSCdc.
        /// </summary>
        /// <param name="name">Controller's name</param>
        /// <param name="address">Controller's IP address</param>
        /// <param name="type">Kind of controller</param>
        public Controller(string name, string address, ControllerType type)
        {
            this.type = type;
            this.name = name;
            this.address = address;
            userid = "";
            password = "";
            domain = "";
            // New entries default to requiring HTTPS.
            requireHttps = true;

            // Creating an instance already runs the validation. Here it stops at the empty user id
            // check.
            validateConnection();
        }

        /// <summary>
        /// Constructor used to create entries for all the supported GaldaLor controllers such as the 
        /// FAS2020 that use the zapi's to talk to the controller.
        /// </summary>
        /// <param name="name">Controller's name</param>
        /// <param name="address">Controller's IP address</param>
        /// <param name="userid">Userid used to initially create the credentials for this controller</param>
        /// <param name="password">Password used to initially create the credentials for this controller</param>
        /// <param name="domain">Domain that the controller is a part of</param>
        /// <param name="requireHttps">Does this Controller require HTTPS requests to a Controller</param>
        public Controller(string name, string address, string userid, string password, string domain, bool requireHttps)
        {
            // This constructor only creates supported controllers. Other kinds go through the
            // first constructor.
            type = ControllerType.SupportedGaldaLor;

            this.name = name;
            this.address = address;
            this.userid = userid;
            this.password = password;
            this.domain = domain;
            this.requireHttps = requireHttps;
            // Creating the object attempts a connection with these credentials.
            validateConnection();
        }

        /// <summary>
        /// Validates the credentials of this controller by making a ZAPI request to the controller.
        /// </summary>
        public void validateConnection()
        {
            // Without a user id there is nothing to test, so the controller is marked invalid
            // without contacting it.
            if (String.IsNullOrEmpty(userid)) {
                isConnectionValid = false;
                return;
            }
            try
            {
                // For domain "CORP" and userid "admin" this gives "CORP\admin". With an empty or
                // null domain only "admin" is sent.
                string fullUserName = String.IsNullOrEmpty(domain) ? userid : domain + "\\" + userid;
                // The returned connection is not kept. Only whether the call throws decides
                // validity.
                ZAPIUtilsClass.GetFilerConnection(address, fullUserName, password, requireHttps);
                isConnectionValid = true;
            }
            catch (Exception)
            {
                // Every failure of any kind reads as invalid credentials, and the exception is not
                // recorded.
                isConnectionValid = false;
            }
        }

        /// <summary>
        /// Convenience function to get the connection status image that will be in the Connection Status cell on the ListView
        /// </summary>
        /// <returns></returns>
        internal Image GetConnectionStatusImage()
        {
            if (isConnectionValid)
            { 
                return Properties.Resources.Check;
            }
            return Properties.Resources.Delete;
        }

        /// <summary>
        /// Convenience function to get the image Key associated with state of the controller connection
        /// </summary>
        /// <returns>the image key for the image in the image List</returns>
        internal string GetConnectionStatusImageName()
        {
            if (isConnectionValid)
            {
                return connectionStatusValidImageName;
            }
            return connectionStatusInvalidImageName;
        }

        #region ICloneable Members

        /// <summary>
        /// This function needs to be implemented because it is part of the ICloneable interface, but there is no child class list.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // A shallow copy is enough because the fields are strings, a bool or an enum. Changing
            // the copy through its setters leaves the original untouched.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
