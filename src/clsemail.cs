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
            var addressses = tomail.Split(',');
            for (var i = 0; i <= addressses.Length - 1; i++)
            {
                message.To.Add(new MailAddress(addressses[i])); // Email  
            }
            try
            {

                var ccaddressses = bcc.Split(',');
                for (var i = 0; i <= ccaddressses.Length - 1; i++)
                {
                    message.Bcc.Add(new MailAddress(ccaddressses[i]));
                }
            }
            catch (Exception)
            {
            }
            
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
