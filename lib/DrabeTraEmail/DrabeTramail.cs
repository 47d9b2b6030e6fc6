using System.Net;
using System.Net.Mail;
using System.Text;

namespace DrabeTraEmail
{
    /// <summary>Sends the site's mails (registration, orders).</summary>
    public class DrabeTramail
    {
        /// <summary>Sends an HTML mail from fromUser through smtpServer ("host" or "host:port"), logging in as fromUser.
        /// A failure is swallowed: an order or a registration goes on without its mail.</summary>
        public void sendmail(string smtpServer, string fromUser, string fromPassword, string toAddress, string subject, string body)
        {
            try
            {
                string[] hp = smtpServer.Split(':');
                using (MailMessage m = new MailMessage(fromUser, toAddress, subject, body))
                using (SmtpClient c = new SmtpClient(hp[0], hp.Length > 1 ? int.Parse(hp[1]) : 25))
                {
                    m.IsBodyHtml = true;
                    m.BodyEncoding = m.SubjectEncoding = Encoding.UTF8;
                    c.Credentials = new NetworkCredential(fromUser, fromPassword);
                    c.Send(m);
                }
            }
            catch (System.Exception) { }
        }
    }
}
