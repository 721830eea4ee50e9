using System;
using System.Reflection;
using log4net;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace GaldaLor.OM.Server.MetroCluster.Library
{
    /// <summary>
    /// SSH client of a controller's RLM (remote LAN module). Each public method is a thread body: it
    /// logs in to the RLM, runs one power command ("power status", "power on", "power off", whose
    /// answer is the power state, "on" or "off") and leaves the outcome in Success and Status.
    /// </summary>
    public class RlmPowerController
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string address;
        private readonly string username;
        private readonly string password;
        private SshClient client;

        public RlmPowerController(string address, string username, string password)
        {
            this.address = address;
            this.username = username;
            this.password = password;
            Status = "unknown";
        }

        /// <summary>Also write the outcome to the console (tasks run from the console).</summary>
        public bool ConsoleOutput { get; set; }

        /// <summary>True when the login (and the command, if any) succeeded.</summary>
        public bool Success { get; private set; }

        /// <summary>The RLM's power state ("on", "off"), "unknown" until an answer came.</summary>
        public string Status { get; private set; }

        public void TestRlmConnection()
        {
            Run(null);
        }

        public void RlmPowerOff()
        {
            Run("power off");
        }

        public void RlmPowerOn()
        {
            Run("power on");
        }

        public void GetRlmPowerStatus()
        {
            Run("power status");
        }

        /// <summary>Ends the session so that a thread still waiting on the RLM returns.</summary>
        public void Abort()
        {
            Output("RLM {0}: no answer in time, aborted", address);
            try
            {
                SshClient c = client;
                if (c != null)
                {
                    c.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        private void Run(string command)
        {
            try
            {
                using (client = new SshClient(address, username, password))
                {
                    client.Connect();
                    if (command != null)
                    {
                        SshCommand result = client.RunCommand(command);
                        if (result.ExitStatus != 0)
                        {
                            Output("RLM {0}: '{1}' failed: {2}", address, command, (result.Error + result.Result).Trim());
                            return;
                        }
                        Status = result.Result.Trim();
                    }
                    client.Disconnect();
                }
                Success = true;
                Output(command == null ? "RLM {0}: logged in" : "RLM {0}: '{1}' done, power is {2}", address, command, Status);
            }
            catch (SshAuthenticationException ex)
            {
                Output("RLM {0}: login failed for user {1}: {2}", address, username, ex.Message);
            }
            catch (Exception ex)
            {
                Output("RLM {0}: connection failed: {1}", address, ex.Message);
            }
        }

        private void Output(string format, params object[] args)
        {
            string message = string.Format(format, args);
            log.Info(message);
            if (ConsoleOutput)
            {
                Console.WriteLine(message);
            }
        }
    }
}
