using System;
using System.Net.Http;
using Xunit;

namespace Portal.Tests
{
    /// <summary>The portal's pages name their encoding (web.config's responseEncoding) in their Content-Type, as IIS does,
    /// so a browser reads their UTF-8 after a postback too; over HTTP through stubs/PortalHost.</summary>
    public class BrowserCharsetRound9Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserCharsetRound9Tests(PortalSite site)
        {
            _site = site;
        }

        [Fact]
        public void FormLogin_ContentTypeNamesUtf8()
        {
            _site.EnsureFirstRun();
            using (var client = new HttpClient())
            {
                var type = client.GetAsync(new Uri(_site.BaseUri, "/Common/FormLogin.aspx")).Result.Content.Headers.ContentType;
                Assert.Equal("text/html", type.MediaType);
                Assert.Equal("utf-8", type.CharSet);
            }
        }
    }
}
