using System.Net;
using System.Net.Mail;

namespace BelriMex.Utility
{
    /// <summary>
    /// Sends e-mail alerts through an SMTP server.
    /// </summary>
    public static class MailHelper
    {
        /// <summary>
        /// Sends one HTML message, signed in with the sender's address and password. The port is
        /// only set when useCustomPort is true; otherwise the SMTP default is used.
        /// </summary>
        public static void SendEmailMessage(string server, string from, string fromDisplayName, string fromPassword,
            string to, string subject, string body, bool useSsl, bool useCustomPort, int port)
        {
            using (MailMessage message = new MailMessage())
            using (SmtpClient client = new SmtpClient(server))
            {
                message.From = new MailAddress(from, fromDisplayName);
                // A comma-separated list reaches every address in it.
                message.To.Add(to);
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = true;
                if (useCustomPort)
                {
                    client.Port = port;
                }
                client.EnableSsl = useSsl;
                client.Credentials = new NetworkCredential(from, fromPassword);
                client.Send(message);
            }
        }
    }
}
