/*
 * Sends HTML email over SSL SMTP from one fixed sender account, and reports failure as returned
 * text instead of throwing. Each method builds a MailMessage, sets explicit credentials and sends
 * synchronously. An empty return string means Send completed without an exception.
 */
using System;
using System.Net;
using System.Net.Mail;

class clsemail
{
    public string SendMailnoreply(string tomail, string bcc, string subject, string body)
    {
        string mailstr = string.Empty;
        try
        {
           
            var fromAddress = "noreply@mailer.example";
            var fromPassword = "<smtp-password>";
            string emailSmtpHost = "mailer.example";
            NetworkCredential credential = new NetworkCredential(fromAddress, fromPassword);
            using var message = new MailMessage();
            message.From = new MailAddress(fromAddress, "Mailer.example");
            // A comma-separated list becomes several To recipients, e.g. "a@x,b@y" gives two.
            var addresses = tomail.Split(',');
            for (var i = 0; i <= addresses.Length - 1; i++)
            {
                message.To.Add(new MailAddress(addresses[i])); // Email  
            }
            // Any failure while adding blind copies, such as a null bcc or a malformed address, is
            // swallowed, so the mail still goes out. Blind copies added before the failing one are
            // kept.
            try
            {

                var bccaddresses = bcc.Split(',');
                for (var i = 0; i <= bccaddresses.Length - 1; i++)
                {
                    message.Bcc.Add(new MailAddress(bccaddresses[i]));
                }
            }
            catch (Exception)
            {
            }
            
            message.Subject = subject;
            message.Body = body;
            message.IsBodyHtml = true;
            using SmtpClient smtpClient = new SmtpClient(emailSmtpHost) { EnableSsl = true };
            // Turning off default credentials makes the client log in with the explicit sender
            // credential set next.
            smtpClient.UseDefaultCredentials = false;
            smtpClient.Credentials = credential;

            smtpClient.Send(message);
        }
        catch (Exception ex)
        {
            // The full exception text is returned, so callers treat any non-empty result as a
            // failed send.
            mailstr = ex.ToString();
        }
        return mailstr;
    }
    public string SendMail(string tomail, string subject, string body)
    {

        string mailstr = string.Empty;
        
        try
        {
            
            var fromAddress = "noreply@mailer.example";
            var fromPassword = "<smtp-password>";
            string emailSmtpHost = "mailer.example";
            NetworkCredential credential = new NetworkCredential(fromAddress, fromPassword);
            using var message = new MailMessage();
            message.From = new MailAddress(fromAddress, "mailer.example");
            // Only one address is accepted here, so a comma list throws and comes back as error
            // text.
            message.To.Add(new MailAddress(tomail));
          
            message.Subject = subject;
            message.Body = body;
            message.IsBodyHtml = true;
            using SmtpClient smtpClient = new SmtpClient(emailSmtpHost) { EnableSsl = true };
            smtpClient.UseDefaultCredentials = false;
            smtpClient.Credentials = credential;

            smtpClient.Send(message);

        }
        catch (Exception ex)
        {
            mailstr = ex.ToString();
            
        }
        return mailstr;
    }
}
