/*
 * Sends mail through the alert path and the portal path, then reads what the SMTP server reached
 * through StandIns received. Each mail is found by a subject made unique with a Guid. The alert
 * path builds its configuration from ParameterSettings through EmailConfigFactory, while the
 * portal path takes an SmtpConfig directly.
 */
using System;
using System.IO;
using System.Linq;
using MimeKit;
using track.application.Dtos.Helpers;
using track.infrastructure.notifications;
using Xunit;

namespace Infrastructure.Tests
{
    /// <summary>
    /// The service's alert mails and the portal's SMTP mails, sent to the SMTP stand-in.
    /// </summary>
    public class EmailTests
    {
        // A 1x1 PNG.
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

        [Fact]
        public void Alert_mail_with_an_inline_image_arrives_with_its_attachment()
        {
            string subject = "Alert " + Guid.NewGuid();
            string attachPath = StandIns.TempFile("report.txt");
            File.WriteAllText(attachPath, "annual overtime limit");
            var config = EmailConfigFactory.FromParameters(new ParameterSettings
            {
                SmtpServer = StandIns.SmtpHost,
                SmtpPort = StandIns.SmtpPort,
                SmtpLogin = "alerts@example.com",
                SmtpName = "Alerts",
                SmtpTimeout = 5
            });
            // One image has a path relative to the portal, and the other is an inline base64 data
            // URI.
            string body = "<p>Limit reached</p><img src=\"/images/email-templates/logo.png\"><img src=\"data:image/png;base64," + Png + "\">";

            Assert.True(EmailSendService.SendAlertEmail(config, subject, body, "boss@example.com;x@y", attachPath, "http://portal.example/"));
            // SendInHtml stays false in the built configuration, even though the mail carries an
            // HTML body.
            Assert.False(config.Smtp.SendInHtml);

            var mail = StandIns.ReceivedMail(subject);
            Assert.Equal("alerts@example.com", mail.From.Mailboxes.Single().Address);
            Assert.Equal("boss@example.com", mail.To.Mailboxes.Single().Address);
            Assert.Contains("src=\"http://portal.example/images/email-templates/logo.png\"", mail.HtmlBody);
            // The data URI becomes a separate PNG part, and the img tag refers to it by its
            // content id.
            var image = mail.BodyParts.OfType<MimePart>().Single(p => p.ContentType.MimeType == "image/png");
            Assert.Contains("src=\"cid:" + image.ContentId + "\"", mail.HtmlBody);
            Assert.Equal(Convert.FromBase64String(Png), Content(image));
            // The file becomes the mail's only attachment, named by the file name alone.
            var attachment = mail.Attachments.OfType<MimePart>().Single();
            Assert.Equal("report.txt", attachment.FileName);
            Assert.Equal("annual overtime limit", System.Text.Encoding.UTF8.GetString(Content(attachment)));
        }

        [Fact]
        public void Portal_smtp_mail_is_delivered_and_an_unreachable_server_reports_failure()
        {
            string subject = "Password " + Guid.NewGuid();
            var config = new SmtpConfig
            {
                Server = StandIns.SmtpHost,
                Port = StandIns.SmtpPort,
                Email = "portal@example.com",
                Name = "Portal",
                Timeout = 5
            };

            Assert.True(EmailService.SendEmail(config, subject, "Follow the link", "user@example.com"));
            var mail = StandIns.ReceivedMail(subject);
            Assert.Equal("user@example.com", mail.To.Mailboxes.Single().Address);
            Assert.Equal("Follow the link", mail.TextBody.Trim());

            // No server listens on this port, so SendEmail returns false instead of throwing.
            config.Port = StandIns.ClosedPort();
            Assert.False(EmailService.SendEmail(config, subject, "Follow the link", "user@example.com"));
        }

        private static byte[] Content(MimePart part)
        {
            // Undoes the part's transfer encoding, giving the raw bytes for comparison.
            using (var stream = new MemoryStream())
            {
                part.Content.DecodeTo(stream);
                return stream.ToArray();
            }
        }
    }
}
