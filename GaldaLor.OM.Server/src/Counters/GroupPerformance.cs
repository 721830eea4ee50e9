/*
 * Gathers storage and latency figures for the storage controllers known to an Operations Manager
 * management group. It writes them back as performance samples and as summary discovery rows.
 * CommitGroupPerformance connects and requires exactly one controller-group object. It averages
 * the controllers' stored latency counters, then derives group storage utilization by querying
 * each controller directly, and pushes both onto the group object. GetUsedSpacePercentage also
 * pushes per-aggregate and per-controller samples and queues storage summary rows.
 * GetAllSummaryHealthStats queues health-count rows, and the queued rows are committed through a
 * dedicated connector. CommitControllerStorageRateCounter is a separate pass that turns each
 * controller's stored utilization samples into a one-day change.
 */
using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.Generated.DataONTAP;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using GaldaLor.OM.Server.Properties;
using GaldaLor.OM.Library.Logger;
using GaldaLor.Ontapi.Filer.Aggr;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.Ontapi.Filer.Disk;
using GaldaLor.Ontapi.Filer.Lun;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server.Utilities;
using GaldaLor.Ontapi.Filer.Qtree;
using System.Linq;

namespace GaldaLor.OM.Server.Counters
{
    /// <summary>
    /// Class responsible for collecting and committing the performance stats of DataONTAP management group 
    /// </summary>
    [Guid("A6613C5F-BF4B-45b0-B6CF-769A95C14DF0")]
    [ComVisible(true)]
    public class GroupPerformance
    {
        /// <summary>
        /// One static logger is shared by all instances and named after the declaring type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared state set by CommitGroupPerformance and CommitControllerStorageRateCounter. Every
        /// private helper reads this field rather than a parameter, so it must be connected before
        /// GetUsedSpacePercentage, GetAllSummaryHealthStats or the push methods run. That holds
        /// even though some of those methods take their own managementGroup argument.
        /// </summary>
        public ManagementGroup managementGroup;

        /// <summary>
        /// Batch of summary rows filled by the Get*Summary* helpers and GetAllSummaryHealthStats.
        /// It is committed in one call at the end of CommitGroupPerformance. It must be non-null
        /// before any helper calls Add, which is why CommitGroupPerformance creates it first.
        /// </summary>
        public IncrementalMonitoringDiscoveryData summaryStats;

        /// <summary>
        /// Initializes a new instance of GroupPerformance.
        /// </summary>
        public GroupPerformance()
        {
            LoggerUtils.InitializeLog4Net("perf");
        }

        /// <summary>
        /// Commits the Group performance on the filer.
        /// </summary>
        /// <param name="managementServerName">SCOM Management Server</param>
        public bool CommitGroupPerformance(string managementServerName)
        {
            // A fresh batch per run, so rows queued by an earlier run are not committed again.
            summaryStats = new IncrementalMonitoringDiscoveryData();

            log.InfoFormat(Resources.logCommitGroupPerformance);
            log.Debug(Resources.logCommitGroupPerformance + String.Format(Resources.logConnectToManagementGroup, managementServerName));
            try
            {
                // If the connection throws, the assignment never happens: the field keeps any
                // earlier value and the method returns false before any data is read or written.
                managementGroup = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (System.Exception ex)
            {
                log.Error(String.Format(Resources.failedConnectToManagementGroup, managementServerName), ex);
                return false;
            }

            // The group-level samples need a single target object. With zero or several
            // controller-group objects the method returns false, and nothing is pushed or
            // committed.
            ReadOnlyCollection<MonitoringObject> controllerGroups = managementGroup.GetMonitoringObjects(ControllerGroup.GetMonitoringClass(managementGroup));

            if (controllerGroups.Count == 0)
            {
                log.Debug(Resources.failedFindControllerGroup);
                return false;
            }
            if (controllerGroups.Count > 1)
            {
                log.Debug(Resources.foundMultipleControllerGroups);
                return false;
            }

            List<CustomMonitoringPerformanceData> list = new List<CustomMonitoringPerformanceData>();


            // Utilization is computed second and has side effects beyond its return value. It
            // pushes per-aggregate and per-controller samples and queues the storage summary rows
            // into summaryStats, so it must run before the commit further down.
            decimal cm_ctrl_avg = GetAverageGroupPerformance(managementGroup);
            decimal cm_ctrl_utl = GetUsedSpacePercentage(managementGroup);

            // Both group samples go to the one controller-group object under the same instance
            // name. The decimal results are narrowed to double, which the sample constructor
            // takes.
            CustomMonitoringPerformanceData DKCntrlLatency = new CustomMonitoringPerformanceData(ControllerGroup.GetMonitoringClass(managementGroup).Name, "Group Average Latency (ms)", (double)cm_ctrl_avg);
            DKCntrlLatency.InstanceName = "DataONTAP.Controller.Group";
            DKCntrlLatency.TimeSampled = DateTime.UtcNow;
            list.Add(DKCntrlLatency);

            CustomMonitoringPerformanceData DKCntrlUtilization = new CustomMonitoringPerformanceData(ControllerGroup.GetMonitoringClass(managementGroup).Name, "Group Storage Utilization (%)", (double)cm_ctrl_utl);
            DKCntrlUtilization.InstanceName = "DataONTAP.Controller.Group";
            DKCntrlUtilization.TimeSampled = DateTime.UtcNow;
            list.Add(DKCntrlUtilization);

            // Latency and utilization are inserted together as one list on the single group object
            // found above.
            controllerGroups[0].InsertCustomMonitoringPerformanceData(list);

            // Health rows are queued after the storage rows, so the single commit below sends both
            // kinds together.
            GetAllSummaryHealthStats(managementGroup);


            // The connector must exist and be initialized before Commit. Creating it here reuses
            // the managementGroup field connected above.
            MonitoringConnector monitoringConnector = createGroupPerformanceConnector();
            
            summaryStats.Commit(monitoringConnector);

            return true;

        }

        /// <summary>
        /// Connects to every controller IP registered in the management group and totals disks,
        /// flexible volumes, dedup volumes, qtrees, LUNs and aggregates across all reachable
        /// controllers. It returns aggregate used space over aggregate size times 100 for the whole
        /// group. For example, aggregates of 400/1000 on one controller and 100/1000 on another
        /// give 500/2000 = 25. With no sized aggregates the result is 0.
        /// </summary>
        public decimal GetUsedSpacePercentage(ManagementGroup managementGroup)
        {

            //Initializations
            decimal controllerGroupSpaceUtilPercentage = 0;
            // Group-wide accumulators: they are not reset per controller, so they sum over every
            // reachable controller.
            decimal aggregateTotalSize = 0;
            decimal aggregateTotalUsedSpace = 0;
            decimal volumeTotalSize = 0;
            decimal volumeTotalUsedSpace = 0;
            decimal volumeTotalSavedSpace = 0;
            decimal dedupVolumeTotalSize = 0;
            decimal dedupVolumeTotalUsedSpace = 0;
            decimal dedupVolumeSavedSpace = 0;
            long lunTotalSize = 0;
            decimal diskTotalSize = 0;
            decimal diskTotalUsedSpace = 0;
            decimal spareDiskTotalSize = 0;
            // Counts aggregates that reported a used percentage, running across all controllers
            // processed so far; it is never reset per controller.
            int totalAggregates = 0;
            int totalVolumes = 0;
            int totalLuns = 0;
            int dedupEnabledVolumes = 0;
            int totalQtrees = 0;
            int totalDisks = 0;
            int spareDisks = 0;


            List<IPAddress> listIPAddresses = Library.SCOM.Utils.GetControllerIPAddresses(managementGroup);

            foreach (IPAddress ip in listIPAddresses)
            {
                // Per-controller totals, reset for each IP and fed only by that controller's
                // aggregates. They drive that controller's own utilization sample.
                decimal controllerStorageSize = 0;
                decimal controllerStorageUsed = 0;



                var filer = Library.SCOM.Utils.ConnectToFiler(ip.ToString(), managementGroup);
                // An unreachable controller is logged and skipped. It adds nothing to any total
                // and gets no controller sample.
                if (filer == null)
                {
                    log.Debug(String.Format(Resources.failedConnectToFiler, ip.ToString()));
                    continue;
                }


                var filerSystemInfo = ZAPIUtils.GetSystemInfo(filer);

                var filerAggregateInfoList = ZAPIUtils.GetAggregateList(filer);
                var filerVolumesInfoList = ZAPIUtils.GetVolumeList(filer);
                var filerLunInfoList = ZAPIUtils.GetLUNList(filer);
                var filerDiskInfoList = ZAPIUtils.GetDiskList(filer);

                foreach (var disk in filerDiskInfoList)
                {
                    // A disk missing either physical or used space is left out entirely: it is not
                    // counted and adds no space.
                    if (disk.PhysicalSpace.HasValue && disk.UsedSpace.HasValue)
                    {
                        totalDisks++;
                        diskTotalSize += disk.PhysicalSpace.Value;
                        diskTotalUsedSpace += disk.UsedSpace.Value;

                        // Spare disks are still included in the overall disk count and sizes
                        // above. They are additionally tallied by a substring match on the RAID
                        // state.
                        if (disk.RaidState.Contains("spare"))
                        {
                            spareDisks++;
                            spareDiskTotalSize += disk.PhysicalSpace.Value;
                        }
                    }

                }


                // The licence is checked once per controller; a controller without it contributes
                // no dedup volumes.
                var isDedupeLicensed = ZAPIUtils.IsDedupeLicensed(filer);
                foreach (var volume in filerVolumesInfoList)
                {
                    // Only volumes whose type is "flex" (any case) are considered. Other volumes
                    // add neither space nor qtrees.
                    if (!volume.Type.Equals("flex", StringComparison.InvariantCultureIgnoreCase)) { continue; }
                    if (volume.SizeTotal.HasValue && volume.SizeUsed.HasValue)
                    {

                        volumeTotalSize += volume.SizeTotal.Value;
                        volumeTotalUsedSpace += volume.SizeUsed.Value;
                        totalVolumes++;
                        // A dedup volume counts in both the general volume totals and the dedup
                        // totals. It must be licensed, enabled and have a saved-size value.
                        if (isDedupeLicensed && ZAPIUtils.IsDedupeEnabled(volume) && volume.Sis.SizeSaved.HasValue)
                        {
                            dedupEnabledVolumes++;
                            dedupVolumeTotalSize += volume.SizeTotal.Value;
                            dedupVolumeTotalUsedSpace += volume.SizeUsed.Value;
                            dedupVolumeSavedSpace += volume.Sis.SizeSaved.Value;
                        }
                    }

                    // The qtree lookup runs for every flexible volume, including those skipped
                    // above for missing sizes. That is one extra controller call per volume.
                    var filerVolumeQTreeInfoList = ZAPIUtils.GetQTreeList(filer, volume);
                    totalQtrees += filerVolumeQTreeInfoList.Length;
                }



                foreach (var lun in filerLunInfoList)
                {
                    // LUNs without a size are neither counted nor summed.
                    if (!lun.Size.HasValue) continue;
                    totalLuns++;
                    lunTotalSize += lun.Size.Value;

                }


                foreach (var aggregate in filerAggregateInfoList)
                {
                    // Only entries of type "aggr" (any case) are treated as aggregates.
                    if (!aggregate.Type.Equals("aggr", StringComparison.InvariantCultureIgnoreCase)) { continue; }

                    // Aggregates lacking size figures are logged and excluded from both the group
                    // and controller totals. They can still get their own sample below if a
                    // percentage is present.
                    if (aggregate.SizeTotal.HasValue && aggregate.SizeUsed.HasValue)
                    {
                        aggregateTotalSize += aggregate.SizeTotal.Value;
                        aggregateTotalUsedSpace += aggregate.SizeUsed.Value;
                        controllerStorageSize += aggregate.SizeTotal.Value;
                        controllerStorageUsed += aggregate.SizeUsed.Value;
                    }
                    else
                    {
                        log.Debug(String.Format(Resources.failedExamineAggregateSpace, aggregate.Name));
                    }

                    // The count follows the percentage field, not the size fields. The
                    // "Aggregates" summary count and its space totals can therefore cover
                    // different sets of aggregates.
                    if (aggregate.SizePercentageUsed.HasValue)
                    {
                        PushAggregateSpaceUtilization(aggregate.SizePercentageUsed.Value, aggregate);
                        totalAggregates++;
                    }

                }
                // Pushed once per reachable controller after all its aggregates are summed.
                // totalAggregates here is the running group count, not this controller's count.
                PushControllerSpaceUtilization(controllerStorageUsed, controllerStorageSize, filer, totalAggregates);
            }
          



            // Summary rows are queued into summaryStats in this order, after all controllers have
            // been visited.
            GetDiskSummaryStorageUtilizationStats(diskTotalUsedSpace, diskTotalSize, totalDisks);
            GetSpareDiskSummaryStorageUtilizationStats(spareDiskTotalSize, spareDisks);
            GetAggregateSummaryStorageUtilizationStats(aggregateTotalUsedSpace, aggregateTotalSize, totalAggregates);
            GetQtreeSummaryStorageUtilizationStats(totalQtrees);
            GetVolumeSummaryStorageUtilizationStats(volumeTotalUsedSpace, volumeTotalSize, totalVolumes);
            GetDedupeVolumeSummaryStorageUtilizationStats(dedupVolumeTotalUsedSpace, dedupVolumeTotalSize, dedupVolumeSavedSpace,dedupEnabledVolumes);
            GetLunSummaryStorageUtilizationStats(lunTotalSize,totalLuns);

            // Guards the division; with no sized aggregates the group utilization stays 0.
            if (aggregateTotalSize > 0)
            {
               controllerGroupSpaceUtilPercentage = (Convert.ToDecimal(aggregateTotalUsedSpace) / Convert.ToDecimal(aggregateTotalSize)) * 100;
            }

            return controllerGroupSpaceUtilPercentage;
        }


        /// <summary>
        /// The spare row carries only a count and total size; used space and percentages are left
        /// unset.
        /// </summary>
        private void GetSpareDiskSummaryStorageUtilizationStats(decimal spareDiskTotalSize, int spareDisks)
        { 
            var ssus = new SummaryStatsStorageUtilization(managementGroup);
            ssus.MC_ObjectName = "Disks (spare)";
            ssus.MC_Total = Convert.ToString(spareDisks, System.Globalization.CultureInfo.InvariantCulture);
            ssus.MC_TotalSpace = Utils.GetFriendlyCapacity(spareDiskTotalSize);
       

            summaryStats.Add(ssus);
        }
        /// <summary>
        /// Used over total disk space times 100, or 0 when total size is 0. The "0.#" format keeps
        /// at most one decimal, so 37.46 is shown as "37.5%" and 0 as "0%".
        /// </summary>
        private void GetDiskSummaryStorageUtilizationStats(decimal diskTotalUsedSpace, decimal diskTotalSize , int totalDisks)
        {
            decimal diskSpaceUtilPercentage = 0;
            if (diskTotalSize > 0)
            {
                diskSpaceUtilPercentage = (diskTotalUsedSpace / diskTotalSize) * 100;
            }
            var ssus = new SummaryStatsStorageUtilization(managementGroup);
            ssus.MC_ObjectName = "Disks";
            ssus.MC_Total = Convert.ToString(totalDisks, System.Globalization.CultureInfo.InvariantCulture);
            ssus.MC_TotalSpace = Utils.GetFriendlyCapacity(diskTotalSize);
            ssus.MC_UsedSpace = Utils.GetFriendlyCapacity(diskTotalUsedSpace);
            ssus.MC_UsedPercentage = String.Format("{0:0.#}", diskSpaceUtilPercentage) + "%";

            summaryStats.Add(ssus);
        }

        /// <summary>
        /// The qtree row carries only a count, since no qtree sizes are collected.
        /// </summary>
        private void GetQtreeSummaryStorageUtilizationStats( int totalQtrees)
        {
            var ssus = new SummaryStatsStorageUtilization(managementGroup);
            ssus.MC_ObjectName = "Qtrees";
            ssus.MC_Total = Convert.ToString(totalQtrees, System.Globalization.CultureInfo.InvariantCulture);


            summaryStats.Add(ssus);
        }

        /// <summary>
        /// The LUN row carries a count and total size; the long sum is converted to decimal for the
        /// capacity formatter.
        /// </summary>
        private void GetLunSummaryStorageUtilizationStats(long lunTotalSize, int totalLuns)
        {
            var ssus = new SummaryStatsStorageUtilization(managementGroup);
            ssus.MC_ObjectName = "LUNs";
            ssus.MC_Total = Convert.ToString(totalLuns, System.Globalization.CultureInfo.InvariantCulture);
            ssus.MC_TotalSpace = Utils.GetFriendlyCapacity(Convert.ToDecimal(lunTotalSize));

            summaryStats.Add(ssus);
        }

        /// <summary>
        /// Both percentages use total dedup volume size as the base. Total 1000, used 600 and saved
        /// 250 give "60%" used and "25%" saved; a total of 0 leaves both at "0%".
        /// </summary>
        private void GetDedupeVolumeSummaryStorageUtilizationStats(decimal dedupVolumeTotalUsedSpace, decimal dedupVolumeTotalSize ,decimal dedupVolumeSavedSpace, int dedupEnabledVolumes)
        {

            decimal dedupSpaceUtilPercentage = 0;
            decimal dedupSpaceSavedPercentage = 0;
            if (dedupVolumeTotalSize > 0)
            {
                dedupSpaceUtilPercentage = (dedupVolumeTotalUsedSpace / dedupVolumeTotalSize) * 100;
                dedupSpaceSavedPercentage = (dedupVolumeSavedSpace / dedupVolumeTotalSize) * 100;
            }

            var ssus = new SummaryStatsStorageUtilization(managementGroup);
            ssus.MC_ObjectName = "Volumes (dedup)";
            ssus.MC_Total = Convert.ToString(dedupEnabledVolumes, System.Globalization.CultureInfo.InvariantCulture);
            ssus.MC_TotalSpace = Utils.GetFriendlyCapacity(dedupVolumeTotalSize);
            ssus.MC_UsedSpace = Utils.GetFriendlyCapacity(dedupVolumeTotalUsedSpace);
            ssus.MC_UsedPercentage = String.Format("{0:0.#}", dedupSpaceUtilPercentage) + "%";
            ssus.MC_SavedPercentage = String.Format("{0:0.#}", dedupSpaceSavedPercentage) + "%";

            summaryStats.Add(ssus);
        }

        /// <summary>
        /// Same used-over-total calculation as the disk row, applied to flexible volumes only.
        /// </summary>
        private void GetVolumeSummaryStorageUtilizationStats(decimal volumeTotalUsedSpace, decimal volumeTotalSize ,int totalVolumes)
        {
            decimal volumeSpaceUtilPercentage = 0;
            if (volumeTotalSize > 0)
            {
                volumeSpaceUtilPercentage = (volumeTotalUsedSpace / volumeTotalSize) * 100;
            }
            var ssus = new SummaryStatsStorageUtilization(managementGroup);
            ssus.MC_ObjectName = "Volumes";
            ssus.MC_Total = Convert.ToString(totalVolumes, System.Globalization.CultureInfo.InvariantCulture);
            ssus.MC_TotalSpace = Utils.GetFriendlyCapacity(volumeTotalSize);
            ssus.MC_UsedSpace = Utils.GetFriendlyCapacity(volumeTotalUsedSpace);
            ssus.MC_UsedPercentage = String.Format("{0:0.#}", volumeSpaceUtilPercentage) + "%";


            summaryStats.Add(ssus);
        }


        /// <summary>
        /// Finds the controller object whose ipAddress equals the filer address and inserts one
        /// utilization sample on it. Zero or several matches are logged and the sample is dropped.
        /// CommitControllerStorageRateCounter later reads these samples by this counter name and
        /// treats the instance name as an IP address to find the controller again. Both values must
        /// stay in step with that method.
        /// </summary>
        private void PushControllerSpaceUtilization(decimal totalUsedSpace, decimal totalSize, Ontapi.Filer.NaFiler filer ,int totalAggregates)
        {


            var monitoringObjectCriteria = new MonitoringObjectCriteria("ipAddress = '" + filer.Address.ToString() + "'", Controller.GetMonitoringClass(managementGroup));

            
            ReadOnlyCollection<MonitoringObject> controllerGroups = managementGroup.GetMonitoringObjects(monitoringObjectCriteria);

            if (controllerGroups.Count == 0)
            {
                log.Debug(String.Format(Resources.failedFindController, filer.Address.ToString()));
                return;
            }
            if (controllerGroups.Count > 1)
            {
                log.Debug(String.Format(Resources.foundMultipleControllers, filer.Address.ToString()));
                return;
            }


            decimal controllerStoragePercentage;

            // A controller with no sized aggregates reports 0 rather than dividing by zero.
            if (totalSize > 0)
            {
                controllerStoragePercentage = (totalUsedSpace / totalSize) * 100;
            }
            else
            {
                controllerStoragePercentage = 0;
            }

            CustomMonitoringPerformanceData DKCntrlPerf = new CustomMonitoringPerformanceData(Controller.GetMonitoringClass(managementGroup).Name, "Controller Storage Utilization (%)", (double)controllerStoragePercentage);
            DKCntrlPerf.InstanceName = filer.Address.ToString();
            DKCntrlPerf.TimeSampled = DateTime.UtcNow;

            controllerGroups[0].InsertCustomMonitoringPerformanceData(DKCntrlPerf);
        }

        /// <summary>
        /// Aggregate row: used over total times 100, or 0 when total size is 0.
        /// </summary>
        private void GetAggregateSummaryStorageUtilizationStats(decimal totalUsedSpace, decimal totalSize, int totalAggregates)
        {
            decimal aggrSpaceUtilPercentage = 0;
            if (totalSize > 0)
            {
                aggrSpaceUtilPercentage = (totalUsedSpace / totalSize) *100;
            }
            var ssus = new SummaryStatsStorageUtilization(managementGroup);
            ssus.MC_ObjectName = "Aggregates";
            ssus.MC_Total = Convert.ToString(totalAggregates, System.Globalization.CultureInfo.InvariantCulture);
            ssus.MC_TotalSpace = Utils.GetFriendlyCapacity(totalSize);
            ssus.MC_UsedSpace = Utils.GetFriendlyCapacity(totalUsedSpace);
            // The inner format already rounds to at most one decimal. Formatting the resulting
            // string again returns it unchanged, so 42.74 shows as "42.7%".
            ssus.MC_UsedPercentage = String.Format("{0:0.#}", String.Format("{0:0.#}", aggrSpaceUtilPercentage)) + "%";

            summaryStats.Add(ssus);
        }

        /// <summary>
        /// Looks up the aggregate object by UUID and inserts the integer percentage reported by the
        /// controller, with the UUID as instance name. Zero or several matching objects are logged
        /// and the sample is skipped.
        /// </summary>
        private void PushAggregateSpaceUtilization(int usedSpacePercentage, AggrInfo aggregate)
        {

            var monitoringObjectCriteria = new MonitoringObjectCriteria("uuid = '" + aggregate.Uuid + "'", ControllerStorageAggregate.GetMonitoringClass(managementGroup));
            ReadOnlyCollection<MonitoringObject> controllerGroups = managementGroup.GetMonitoringObjects(monitoringObjectCriteria);

            if (controllerGroups.Count == 0)
            {
                log.Debug(String.Format(Resources.failedFindAggregate, aggregate.Uuid));
                return;
            }
            if (controllerGroups.Count > 1)
            {
                log.Debug(String.Format(Resources.foundMultipleAggregates, aggregate.Uuid));
                return;
            }

            CustomMonitoringPerformanceData cmpd2 = new CustomMonitoringPerformanceData(ControllerStorageAggregate.GetMonitoringClass(managementGroup).Name, "Controller Storage Utilization (%)", usedSpacePercentage);
            cmpd2.InstanceName = aggregate.Uuid;
            cmpd2.TimeSampled = DateTime.UtcNow;

            controllerGroups[0].InsertCustomMonitoringPerformanceData(cmpd2);
        }


        /// <summary>
        /// Reads every stored controller average-latency counter and takes the last value each
        /// returned within the past seven days. It averages those that are non-null. Controllers
        /// with no value in the window are left out of the divisor, so samples of 4 ms and 8 ms
        /// give 6 even if a third controller has none. With no values at all the result is 0.
        /// </summary>
        public decimal GetAverageGroupPerformance(ManagementGroup managementGroup)
        {
            var monitoringPerformanceDataCriteria = new MonitoringPerformanceDataCriteria("ObjectName = 'DataONTAP.Controller' AND CounterName = 'Controller average total latency (ms)'");


            ReadOnlyCollection<MonitoringPerformanceData> performanceCollection = managementGroup.GetMonitoringPerformanceData(monitoringPerformanceDataCriteria);

            double groupPerformance = 0;
            int numController = 0;

            foreach (MonitoringPerformanceData monitoringPerformanceData in performanceCollection)
            {
                //Controller Performance Timeframe Interval
                DateTime counterTimeFrame = DateTime.UtcNow - new TimeSpan(7, 0, 0, 0);

                //Get the last performance value for each controller
                ReadOnlyCollection<MonitoringPerformanceDataValue> performanceValue = monitoringPerformanceData.GetValues(counterTimeFrame, DateTime.UtcNow);

                // The final element of the returned values is taken as the controller's latest
                // reading.
                if (performanceValue.Count > 0)
                {
                    double? lastValue = performanceValue[performanceValue.Count - 1].SampleValue;

                    if (lastValue != null)
                    {
                        groupPerformance += lastValue.Value;
                        numController++;
                    }
                }
            }
            decimal avgGroupPerformance;
            //Calculate the averagePerformance
            if (numController > 0)
            {
                avgGroupPerformance = Decimal.Divide(Convert.ToDecimal(groupPerformance), Convert.ToDecimal(numController));
            }
            else
            {
                avgGroupPerformance = 0;
            }

            return avgGroupPerformance;
        }

        /// <summary>
        /// Queues one health row for controllers and one for SnapMirror objects into summaryStats,
        /// which must already exist.
        /// </summary>
        public void GetAllSummaryHealthStats(ManagementGroup managementGroup)
        {
            var allControllers = managementGroup.GetMonitoringObjects(Controller.GetMonitoringClass(managementGroup));
            var newSummaryHealthStat = GetSummaryHealthStats(managementGroup, allControllers, "Controllers");  
            summaryStats.Add(newSummaryHealthStat);

            var allSnapMirrors = managementGroup.GetMonitoringObjects(ControllerSnapMirror.GetMonitoringClass(managementGroup));
            var newSummaryHealthStat2 = GetSummaryHealthStats(managementGroup, allSnapMirrors, "SnapMirrors");
            summaryStats.Add(newSummaryHealthStat2);
        }

        /// <summary>
        /// Counts objects per health state. Every object adds to the total, while only the four
        /// states in the switch add to a bucket, so any other state counts in the total alone. For
        /// example, three Success, one Warning and one Uninitialized give total 5, healthy 3,
        /// warning 1, unknown 1 and critical 0.
        /// </summary>
        public SummaryStatsHealth GetSummaryHealthStats(ManagementGroup managementGroup, ReadOnlyCollection<MonitoringObject> monitoringObjects, string objectName)
        {
            var newSummaryHealthStat = new SummaryStatsHealth(managementGroup);

            newSummaryHealthStat.MC_ObjectName = objectName;
            newSummaryHealthStat.MC_Total = 0;
            newSummaryHealthStat.MC_Critical = 0;
            newSummaryHealthStat.MC_Warning = 0;
            newSummaryHealthStat.MC_Healthy = 0;
            newSummaryHealthStat.MC_Unknown = 0;

            foreach (MonitoringObject monitoringObject in monitoringObjects)
            {
                //Add 1 to quantity for normalization
                newSummaryHealthStat.MC_Total += 1;

                switch (monitoringObject.HealthState) {
                    case HealthState.Success: 
                        newSummaryHealthStat.MC_Healthy += 1;
                        break;
                    case HealthState.Warning:
                        newSummaryHealthStat.MC_Warning += 1;
                        break;
                    case HealthState.Error:
                        newSummaryHealthStat.MC_Critical += 1;
                        break;
                    case HealthState.Uninitialized:
                        newSummaryHealthStat.MC_Unknown += 1;
                        break;
                }
                

            }
            return newSummaryHealthStat;
        }

        /// <summary>
        /// Commits the controller Storage Rate counter on the filer.
        /// </summary>
        /// <param name="mgtServer">SCOM Management Server</param>
        public void CommitControllerStorageRateCounter(string mgtServer)
        {
            // Independent of summaryStats. It sets the shared managementGroup field, which the
            // connection below replaces on success.
            log.Debug(Resources.logCommitGroupPerformance + String.Format(Resources.logConnectToManagementGroup, mgtServer));
            try
            {
                managementGroup = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(mgtServer);
            }
            catch (System.Exception ex)
            {
                log.Error(String.Format(Resources.failedConnectToManagementGroup, mgtServer), ex);
                return;
            }

            //Rate metric Timeframe Interval
            int counterTimeFramePeriod = 1;

            // Reads back the controller utilization samples written by
            // PushControllerSpaceUtilization.
            var monitoringPerformanceDataCriteria = new MonitoringPerformanceDataCriteria("ObjectName = 'DataONTAP.Controller' AND CounterName = 'Controller Storage Utilization (%)'");

            //Find performance counters
            ReadOnlyCollection<MonitoringPerformanceData> performanceCollection = managementGroup.GetMonitoringPerformanceData(monitoringPerformanceDataCriteria);

            foreach (MonitoringPerformanceData monitoringPerformanceData in performanceCollection)
            {
                //Rate Metric Storage Utilization Timeframe                
                DateTime counterTimeFrame = DateTime.UtcNow - new TimeSpan(counterTimeFramePeriod, 0, 0, 0);
                //Check days apart performance to calculate metric
                ReadOnlyCollection<MonitoringPerformanceDataValue> perfValue = monitoringPerformanceData.GetValues(counterTimeFrame, DateTime.UtcNow);

                // The change is the last value minus the first value in the one-day window,
                // divided by the period in days. For example, 40% then 43% gives 3. A single
                // sample gives 0, and a null sample value converts to 0 through
                // Convert.ToDecimal(object).
                if (perfValue.Count > 0 && counterTimeFramePeriod > 0)
                {
                    //Get first instance of performance value (i.e start of timeframe)
                    MonitoringPerformanceDataValue oldTimeFramePerformance = perfValue[0];

                    //Get last instance of performance value (i.e end of timeframe)
                    MonitoringPerformanceDataValue newTimeFramePerformance = perfValue[perfValue.Count - 1];

                  
                    decimal controllerStorageRateOfChange = (Convert.ToDecimal(newTimeFramePerformance.SampleValue) - Convert.ToDecimal(oldTimeFramePerformance.SampleValue)) / counterTimeFramePeriod;
                   


                    // The counter's instance name is the controller IP written by
                    // PushControllerSpaceUtilization. It is used here to find the controller
                    // object; zero or several matches skip that counter.
                    var monitoringObjectCriteria = new MonitoringObjectCriteria("ipAddress = '" +monitoringPerformanceData.InstanceName + "'", Controller.GetMonitoringClass(managementGroup));

                    ReadOnlyCollection<MonitoringObject> controllerGroups = managementGroup.GetMonitoringObjects(monitoringObjectCriteria);
                    if (controllerGroups.Count == 0)
                    {
                        log.Debug(String.Format(Resources.failedFindController, monitoringPerformanceData.InstanceName));
                        continue;
                    }
                    if (controllerGroups.Count > 1)
                    {
                        log.Debug(String.Format(Resources.foundMultipleControllers, monitoringPerformanceData.InstanceName));
                        continue;
                    }

                    MonitoringObject monitoringObject = controllerGroups[0];

                    CustomMonitoringPerformanceData cmpd2 = new CustomMonitoringPerformanceData("DataONTAP.Controller", "Storage Rate Of Change On Controller (%)", (double)controllerStorageRateOfChange);
                    cmpd2.InstanceName = monitoringPerformanceData.InstanceName;
                    cmpd2.TimeSampled = DateTime.Now;

                    monitoringObject.InsertCustomMonitoringPerformanceData(cmpd2);
                }
            }

        }

        /// <summary>
        /// A fixed GUID identifies the connector, so every run reuses the same registration. If the
        /// lookup reports it missing, a new connector is set up under that GUID with unmanaged
        /// discovery data. On a dropped connection it reconnects and retries the lookup once, and
        /// any further exception propagates to the caller.
        /// </summary>
        private MonitoringConnector  createGroupPerformanceConnector()
        {
           

                MonitoringConnector performanceConnector = null;
                Guid ConnectorId = new Guid("3F9FFCDB-A5CA-41f5-B364-BCC3C8D32FEB");
                ConnectorFrameworkAdministration connectorAdministration = managementGroup.GetConnectorFrameworkAdministration();


                try
                {
                    // Reconnecting first gives the lookup a live session before the connector is
                    // fetched.
                    managementGroup.Reconnect();
                    performanceConnector = connectorAdministration.GetMonitoringConnector(ConnectorId);

                }
                catch (ObjectNotFoundException cex)
                {
                    log.DebugFormat(Resources.PerformanceConnectorCreateDebugMsg, ConnectorId, cex.Message);

                    ConnectorInfo info = new ConnectorInfo();
                    info.Description = Resources.PerformanceConnectorDescription;
                    info.DisplayName = Resources.PerformanceConnectorName;
                    info.Name = Resources.PerformanceConnectorName;
                    info.DiscoveryDataIsManaged = false;

                    performanceConnector = connectorAdministration.Setup(info, ConnectorId);
                }
                catch (ServerDisconnectedException sde)
                {
                    log.Warn(Resources.ConnectionDropMsg, sde);
                    managementGroup.Reconnect();
                    // The administration object is fetched again after reconnecting rather than
                    // reusing the one obtained before the drop.
                    connectorAdministration = managementGroup.GetConnectorFrameworkAdministration();
                    performanceConnector = connectorAdministration.GetMonitoringConnector(ConnectorId);

                }
                // Initialize is called only for a connector that exists and is not yet
                // initialized; an already initialized one is returned as is.
                if (!(performanceConnector == null || performanceConnector.Initialized))
                {
                    performanceConnector.Initialize();
                }
            
            return performanceConnector;
        }
    }
}
