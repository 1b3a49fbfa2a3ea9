/*
 * Runs CRMAjmService the way the service controller would, calling its non-public OnStart and
 * OnStop through reflection. It checks what starting sets up: lines in trace.log, a message when
 * an NPersister is created, update stamps written by DTOProxyHelper.PrepareUpdateCommand, and the
 * notification address NotificationDAO takes from configuration. Several tests call OnStart again
 * on the one shared Service, so they depend on OnStart being repeatable. The address test instead
 * starts the service in a fresh AppDomain with its own config file and passes the result back
 * through domain data.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using CRMTestService;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Core.Proxy.DTOProxy;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Persister;
using Xunit;

namespace CRMService.Tests
{
    /// <summary>
    /// The service as the service controller runs it: constructed, then OnStart and OnStop. The
    /// PostgreSQL database of hibernate.cfg.xml must be reachable.
    /// </summary>
    public class CRMAjmServiceTests
    {
        // One instance per domain: the constructor adds its handlers to static events.
        private static readonly CRMAjmService Service = new CRMAjmService();

        /// <summary>
        /// A DTO with only the stamp fields, so the test sees just what PrepareUpdateCommand
        /// writes.
        /// </summary>
        private class StampedDto : IHaveStamp
        {
            public string InsertedBy { get; set; }
            public DateTime? InsertDate { get; set; }
            public string UpdatedBy { get; set; }
            public DateTime? UpdateDate { get; set; }
            public bool NoAutoStamp { get; set; }
        }

        private static void Call(ServiceBase service, string method, params object[] args)
        {
            // OnStart and OnStop are not public, so they are looked up by name among non-public
            // instance methods. A wrong name makes GetMethod return null and the call fail.
            // Exceptions thrown by the method arrive wrapped in TargetInvocationException.
            service.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
        }

        /// <summary>
        /// Runs the action and returns what it added to trace.log in the program's folder.
        /// </summary>
        private static string Traced(Action action)
        {
            var trace = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "trace.log");
            // Returns only the text written after this point, by skipping the characters the log
            // already held. A missing log counts as empty, but it must exist once the action has
            // run.
            var before = File.Exists(trace) ? File.ReadAllText(trace).Length : 0;
            action();
            return File.ReadAllText(trace).Substring(before);
        }

        [Fact]
        public void StartAndStopAreTracedUnderTheServiceName()
        {
            var text = Traced(() =>
            {
                // OnStart takes its start arguments as one string array, so that array is wrapped
                // in an object array to pass it as a single argument.
                Call(Service, "OnStart", new object[] { new string[0] });
                Call(Service, "OnStop");
            });
            Assert.Contains("INFO NetCRM AJM Service started", text);
            Assert.Contains("INFO NetCRM AJM Service stopped", text);
        }

        [Fact]
        public void PersisterCreatedAfterStartReachesCRMHelper()
        {
            // The service is started outside the traced action, so only the creation and disposal
            // of the persister are traced.
            Call(Service, "OnStart", new object[] { new string[0] });
            var text = Traced(() =>
            {
                using (new NPersister())
                {
                }
            });
            Assert.Contains("VERBOSE CRM persister created", text);
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void ProxyUpdateAfterStartIsStampedUnlessNoAutoStamp(bool noAutoStamp, bool stamped)
        {
            Call(Service, "OnStart", new object[] { new string[0] });
            var dto = new StampedDto { NoAutoStamp = noAutoStamp };
            // With NoAutoStamp false, both UpdateDate and UpdatedBy get values; with it true, both
            // stay null.
            DTOProxyHelper.PrepareUpdateCommand(dto);
            Assert.Equal(stamped, dto.UpdateDate.HasValue);
            Assert.Equal(stamped, dto.UpdatedBy != null);
        }

        /// <summary>
        /// Runs the service in a domain whose config file holds the NtfServiceAddr value.
        /// </summary>
        [Theory]
        [InlineData("", "net.tcp://localhost:7373/NNtfService/")]
        [InlineData("//127.0.0.1:7400/NNtfService/", "net.tcp://127.0.0.1:7400/NNtfService/")]
        public void NotificationAddressFollowsTheSettingAndItsDefault(string setting, string address)
        {
            var config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings><add key=\"NtfServiceAddr\" value=\"" + setting
                + "\" /></appSettings></configuration>");
            // ApplicationBase matches the current domain so the same assemblies load, and
            // ConfigurationFile makes the new domain read its settings from the temporary file.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            var domain = AppDomain.CreateDomain("service", null, setup);
            try
            {
                // The static callback runs inside the new domain. There, Service is a separate
                // instance created in that domain, so the setting it reads is the temporary
                // file's.
                domain.DoCallBack(StartAndReadNotificationAddress);
                Assert.Equal(address, domain.GetData("address"));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void StartAndReadNotificationAddress()
        {
            Call(Service, "OnStart", new object[] { new string[0] });
            // The address is handed back through the domain's data, which the test reads with
            // GetData after the callback returns.
            AppDomain.CurrentDomain.SetData("address", NotificationDAO.NtfServiceAddress);
        }
    }
}
