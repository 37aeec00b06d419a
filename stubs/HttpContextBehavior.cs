// Stand-in for IIS's ASP.NET compatibility mode, which Mono's WCF lacks: a service behavior that sets
// HttpContext.Current for each operation from the request's remote address and X-Forwarded-For header.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Web;
using System.Web.Hosting;

namespace ProductPricingAndConfiguration.Stubs
{
    public class HttpContextBehavior : BehaviorExtensionElement, IServiceBehavior, ICallContextInitializer
    {
        public override Type BehaviorType
        {
            get { return typeof(HttpContextBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new HttpContextBehavior();
        }

        public void AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
        {
            foreach (ChannelDispatcher channel in host.ChannelDispatchers)
            {
                foreach (EndpointDispatcher endpoint in channel.Endpoints)
                {
                    foreach (DispatchOperation operation in endpoint.DispatchRuntime.Operations)
                    {
                        operation.CallContextInitializers.Add(this);
                    }
                }
            }
        }

        public void Validate(ServiceDescription description, ServiceHostBase host)
        {
        }

        public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
        {
            HttpContext.Current = new HttpContext(new RequestWorker(message.Properties));
            return null;
        }

        public void AfterInvoke(object correlationState)
        {
            HttpContext.Current = null;
        }
    }

    public class RequestWorker : SimpleWorkerRequest
    {
        private MessageProperties properties;

        public RequestWorker(MessageProperties properties) : base("", "", TextWriter.Null)
        {
            this.properties = properties;
        }

        public override string GetRemoteAddress()
        {
            return ((RemoteEndpointMessageProperty)properties[RemoteEndpointMessageProperty.Name]).Address;
        }

        /// <summary>
        /// Only X-Forwarded-For reaches HttpContext.Current's request headers here. Every other
        /// incoming header is absent, whereas IIS's compatibility mode exposes all of the call's
        /// headers.
        /// </summary>
        public override string[][] GetUnknownRequestHeaders()
        {
            string forwardedFor = ((HttpRequestMessageProperty)properties[HttpRequestMessageProperty.Name]).Headers["X-Forwarded-For"];
            return forwardedFor == null ? new string[0][] : new[] { new[] { "X-Forwarded-For", forwardedFor } };
        }
    }
}
