/*
 * Checks that request and reply validation raises ValidationException naming the offending field.
 * A request with a missing or negative Size is never sent, and a reply lacking a required element
 * is refused.
 */
using GaldaLor.Ontapi.Filer.Lun73;
using GaldaLor.Ontapi.Filer.SystemApi;
using GaldaLor.Ontapi.Validate;
using Xunit;

namespace GaldaLor.Ontapi.Tests
{
    public class ValidationTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData(-1.0)]
        public void RequestBreakingRequiredOrRangeIsNotSent(double? size)
        {
            using (ReplyServer server = new ReplyServer())
            {
                LunCreateBySize request = new LunCreateBySize();
                request.Path = "/vol/vol1/lun0";
                request.Size = (decimal?)size;

                ValidationException ex = Assert.Throws<ValidationException>(() => request.Invoke(server.Filer()));

                Assert.Equal("Size", Assert.Single(ex.Details).FieldName);
                // No body reached the server, so validation ran before anything was sent.
                Assert.Empty(server.Bodies);
            }
        }

        [Fact]
        public void ReplyMissingRequiredElementIsRefused()
        {
            using (ReplyServer server = new ReplyServer())
            {
                server.Reply = "<results status=\"passed\"><system-info><system-model>M1</system-model></system-info></results>";

                ValidationException ex = Assert.Throws<ValidationException>(() => new SystemGetInfo().Invoke(server.Filer()));

                // The reply holds system-model but no system-name, so SystemName is the one
                // reported field.
                Assert.Equal("SystemName", Assert.Single(ex.Details).FieldName);
            }
        }
    }
}
