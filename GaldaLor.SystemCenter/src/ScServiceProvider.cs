using System.ServiceModel;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Base class for service providers based on WCF.
    /// </summary>
    public class ScServiceProvider : IScServiceProvider
    {
        /// <summary>
        /// Service Context information.
        /// </summary>
        protected ScContext serviceContext;

        /// <summary>
        /// Service Host.
        /// </summary>
        protected ServiceHost serviceHost;

       
        /// <summary>
        /// ScServiceInfo Data Member.
        /// </summary>
        protected ScServiceInfo serviceInfo;

        /// <summary>
        /// Initializes the Service Provider.
        /// </summary>
        /// <param name="context">Service Context information.</param>
        public void Initialize(ScContext context)
        {
            // ServiceHost is built from the concrete runtime type, so a derived provider hosts
            // itself. Endpoints and addresses come from configuration, since none are added here.
            serviceContext = context;

            // Setup endpoints
            serviceHost = new ServiceHost(this.GetType());
        }

        /// <summary>
        /// Starts the service provider.
        /// </summary>
        /// <param name="context">ScContext</param>
        public void Start(ScContext context)
        {
            // Initialize the service object.
            Initialize(context);

            // Start the service now.
            if (serviceHost != null)
            {
                // Start always builds a fresh host through Initialize before opening it.
                serviceHost.Open();
            }
        }

        /// <summary>
        /// Stop the service.
        /// </summary>
        /// <param name="context">ScContext</param>
        public void Stop(ScContext context)
        {
            // Close the objects and set to null.
            if (serviceHost != null)
            {
                serviceHost.Close();
            }

            // Cleared so that a later Stop does nothing.
            serviceHost = null;
        }

        /// <summary>
        /// Pause the Service.
        /// </summary>
        /// <param name="context">ScContext</param>
        public void Pause(ScContext context)
        {
            // currently this doesn't do anything at this point. 
        }

        #region Public Properties

        /// <summary>
        /// Public ScServiceInfo Property.
        /// </summary>
        public ScServiceInfo ServiceInfo
        {
            set
            {
                serviceInfo = value;
            }
            get
            {
                return serviceInfo;
            }
        }

        #endregion
    }
}
