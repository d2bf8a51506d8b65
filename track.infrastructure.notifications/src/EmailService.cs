/*
 * Sends one message through the SmtpClient of System.Net.Mail, set up either as a bare relay
 * (host, port, timeout) or with SSL and network credentials. Before sending it sets the TLS
 * protocols and certificate callback on ServicePointManager, which are process-wide and also
 * affect other connections in the process. Recipients come from a semicolon-separated string. Any
 * exception is logged and turns into false, while skipped sends, such as a null config or a blank
 * host, return true.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    public static class EmailService
    {
        public static bool SendEmail(SmtpConfig config, string subject, string body, string emailsToSend, string attachPath = "")
        {
            try
            {
                // An empty string skips straight to false. Null is not equal to "", so it
                // continues and, with a usable config, fails at Split and is caught as false.
                if (emailsToSend!= "")
                {
                    if (config == null)
                    {
                        AppLog.Log.Error("Error send email: smtp config is null.");
                        return true;
                    }

                    if (string.IsNullOrWhiteSpace(config.Server))
                    {
                        AppLog.Log.Warn("Skipping email send because SMTP host is empty.");
                        return true;
                    }

                    var client = new SmtpClient();
                    // Timeout is in seconds with a 10-second floor, so 5 becomes 10000 ms and 30
                    // becomes 30000 ms.
                    int sendTimeout = config.Timeout * 1000; // ms
                    if(sendTimeout < 10000)
                    {
                        sendTimeout = 10000;
                    }

                    // Relay mode sets no SSL, credentials or delivery method, leaving the
                    // SmtpClient defaults.
                    if (config.Relay)
                    {
                        AppLog.Log.Info("relay");
                        client.Host = config.Server;
                        client.Port = config.Port;
                        client.Timeout = sendTimeout;
                    }
                    else
                    {
                        AppLog.Log.Info("Port: " + config.Port.ToString());
                        AppLog.Log.Info("Host: " + config.Server);
                        AppLog.Log.Info("EnableSsl: " + config.Ssl.ToString());
                        client.Port = config.Port;
                        client.Host = config.Server;
                        client.EnableSsl = config.Ssl;
                        client.DeliveryMethod = SmtpDeliveryMethod.Network;
                        client.UseDefaultCredentials = config.UseCredentials;
                        client.Credentials = new NetworkCredential(config.Login, config.Password);
                        client.Timeout = sendTimeout;
                    }

                    try
                    {
                        // enable TLS1.1 / 1.2 (needed on older frameworks / servers)
                        ServicePointManager.SecurityProtocol = 
                            SecurityProtocolType.Tls11
                            | SecurityProtocolType.Tls12;
                    }
                    catch (NotSupportedException)
                    {
                        // if the enum value is not supported in the host runtime, continue with default
                    }
                    catch (ArgumentException)
                    {
                        // guard against invalid/unsupported enum values at runtime
                    }

                    MailMessage mess = new MailMessage();
                    mess.From = new MailAddress(config.Email, config.Name);
                    mess.Subject = subject;
                    mess.IsBodyHtml = config.SendInHtml;
                    mess.Body = body;
                    AppLog.Log.Info("mail: " + config.Email);
                    AppLog.Log.Info("emailsToSend: " + emailsToSend);
                    // Accepts a server certificate only when the chain and name checks report no
                    // policy errors.
                    ServicePointManager.ServerCertificateValidationCallback =
                        delegate(object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                        { 
                            return sslPolicyErrors == SslPolicyErrors.None; 
                        };
                    

                    // Entries are not trimmed, and those shorter than six characters are skipped.
                    // An invalid address makes MailAddress throw, which fails the whole send
                    // rather than dropping that recipient.
                    string[] mails = emailsToSend.Split(new char[] { ';' });
                    foreach (string email in mails)
                    {
                        if(email != ""
                            && email.Length >= 6)
                            mess.To.Add(new MailAddress(email, email));
                    }
                   
                    // When no recipients are left nothing is sent, but the method still returns
                    // true.
                    if (mess.To.Count > 0)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(attachPath))
                            {
                                Attachment data = new Attachment(attachPath);
                                mess.Attachments.Add(data);
                            }

                            client.Send(mess);
                        }
                        finally
                        {
                            // Disposing the message also disposes the attachment and releases its
                            // file.
                            mess.Dispose();
                        }
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error send email: ", ex);
            }

            return false;
        }
    }
}
