/*
 * Checks how an API request is sent over HTTP and how its XML reply becomes a typed result or an
 * exception. Each test sets the status code and body that a local ReplyServer returns, then
 * invokes a request against the filer object it hands out. It inspects the parsed result together
 * with the path, body and Authorization header that the server recorded. A passed reply fills
 * result fields; a failed one either throws a typed errno exception or returns status failed. A
 * 401 becomes an auth exception, and a closed port becomes a connection exception.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Lun73;
using GaldaLor.Ontapi.Filer.SystemApi;
using Xunit;

namespace GaldaLor.Ontapi.Tests
{
    public class NaFilerTests
    {
        [Fact]
        public void PassedReplyFillsTypedResult()
        {
            using (ReplyServer server = new ReplyServer())
            {
                server.Reply = "<results status=\"passed\"><luns><lun-info><path>/vol/v1/l0</path><size>1048576</size>"
                    + "<online>true</online><is-space-reservation-enabled>false</is-space-reservation-enabled></lun-info></luns></results>";
                LunListInfo request = new LunListInfo();
                request.Path = "/vol/v1/l0";

                LunListInfoResult result = request.Invoke(server.Filer("root", "pw", "LAB"));

                // Assert.Single also fails if the luns wrapper yields more than one entry.
                LunInfo lun = Assert.Single(result.Luns);
                Assert.Equal("/vol/v1/l0", lun.Path);
                Assert.Equal(1048576L, lun.Size);
                Assert.True(lun.Online);
                Assert.False(lun.IsSpaceReservationEnabled);
                // Mapped stays null because the reply has no mapped element, so an absent field
                // can be told apart from false.
                Assert.Null(lun.Mapped);
                Assert.Equal("passed", result.APIStatus);
                Assert.Equal(NaFiler.ApiPath, server.Paths[0]);
                // The body's root element is named after the API, and each property that was set
                // becomes a child element.
                XElement sent = XElement.Parse(server.Bodies[0]);
                Assert.Equal("lun-list-info", sent.Name.LocalName);
                Assert.Equal("/vol/v1/l0", (string)sent.Element("path"));
                // The header is "Basic " followed by the base64 of the UTF-8 text made of domain,
                // backslash, user, colon and password.
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("LAB\\root:pw")), server.Authorizations[0]);
            }
        }

        [Fact]
        public void EveryEntryInAWrapperIsRead()
        {
            using (ReplyServer server = new ReplyServer())
            {
                server.Reply = "<results status=\"passed\"><fcp-cfmode>single_image</fcp-cfmode><invalid-cfmode-settings>"
                    + "<invalid-cfmode-setting-info><local-fcp-cfmode>partner</local-fcp-cfmode><partner-fcp-cfmode>single_image</partner-fcp-cfmode></invalid-cfmode-setting-info>"
                    + "<invalid-cfmode-setting-info><local-fcp-cfmode>standby</local-fcp-cfmode><partner-fcp-cfmode>single_image</partner-fcp-cfmode></invalid-cfmode-setting-info>"
                    + "</invalid-cfmode-settings></results>";

                GaldaLor.Ontapi.Filer.Lun.LunConfigCheckCfmodeInfoResult result = new GaldaLor.Ontapi.Filer.Lun.LunConfigCheckCfmodeInfo().Invoke(server.Filer());

                // Both entries must be read, in reply order; reading only the first would give a
                // one-element sequence.
                Assert.Equal(new[] { "partner", "standby" }, result.InvalidCfmodeSettings.Select(s => s.LocalFcpCfmode));
            }
        }

        [Fact]
        public void FailedReplyWithNamedErrnoThrowsItsType()
        {
            using (ReplyServer server = new ReplyServer())
            {
                server.Reply = "<results status=\"failed\" reason=\"no such LUN\" errno=\""
                    + ErrnoException.GetErrno("EVDISK_ERROR_NO_SUCH_VDISK") + "\"/>";
                LunUnmap request = new LunUnmap();
                request.InitiatorGroup = "ig1";
                request.Path = "/vol/v1/l0";

                // A symbol with its own exception type is thrown as that nested type, with the
                // reply's reason as Message.
                var ex = Assert.Throws<ErrnoException.EVDISK_ERROR_NO_SUCH_VDISK>(() => request.Invoke(server.Filer()));

                Assert.Equal("no such LUN", ex.Message);
                Assert.Equal("EVDISK_ERROR_NO_SUCH_VDISK", ex.Symbol);
            }
        }

        [Fact]
        public void FailedReplyWithOtherErrnoComesBackFailed()
        {
            using (ReplyServer server = new ReplyServer())
            {
                int errno = ErrnoException.GetErrno("EAPINOTFOUND");
                server.Reply = "<results status=\"failed\" reason=\"Unable to find API\" errno=\"" + errno + "\"/>";

                // This errno has no dedicated exception, so Invoke returns normally and the
                // failure is read from the result.
                SystemGetVersionResult result = new SystemGetVersion().Invoke(server.Filer());

                Assert.Equal("failed", result.APIStatus);
                Assert.Equal(errno, result.Errno);
                Assert.Equal("Unable to find API", result.FailureReason);
                Assert.Null(result.Version);
            }
        }

        [Fact]
        public void RefusedCredentialsGiveNaAuthException()
        {
            using (ReplyServer server = new ReplyServer())
            {
                // An HTTP 401 with an empty body maps to the auth exception rather than to a parse
                // error.
                server.Status = 401;
                server.Reply = "";

                Assert.Throws<NaAuthException>(() => new SystemGetVersion().Invoke(server.Filer("root", "wrong")));
            }
        }

        [Fact]
        public void UnreachableControllerGivesNaConnectionException()
        {
            int port;
            using (ReplyServer server = new ReplyServer())
            {
                // Only the port is kept. Disposing the server closes it, so the later request
                // finds nothing listening.
                port = server.Port;
            }
            NaFiler filer = new NaFiler(IPAddress.Loopback, new NetworkCredential("root", "pw"), true);
            filer.Port = port;
            // Plain HTTP on that port means the failure comes from the refused connection itself.
            filer.Protocol = ServerProtocol.HTTP;

            Assert.Throws<NaConnectionException>(() => new SystemGetVersion().Invoke(filer));
        }
    }
}
