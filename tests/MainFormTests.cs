using MailUI;
using System;
using System.IO;
using System.Threading;
using Xunit;

// Each test types into MainForm as Program creates it, shown, since under Mono a Button's PerformClick fires only on a shown form.
// The mail server is postfix on 127.0.0.1:25 (setup.sh), which stands in for mailer.example.
public class MainFormTests
{
    private static string Validate(MainForm form, string email, string server)
    {
        form.txtEmail.Text = email;
        form.txtServer.Text = server;
        form.btnValidate.PerformClick();
        return form.lblValidateResult.Text;
    }

    [Fact]
    public void BadAddressIsRefusedBeforeAnyConnection()
    {
        using (MainForm form = new MainForm())
        {
            form.Show();
            // Nothing listens at 127.0.0.2: a connection would show "Failed to connect." instead.
            Assert.Equal("The email address is not valid.", Validate(form, "", "127.0.0.2"));
            Assert.Equal("The email address is not valid.", Validate(form, "root@@mailer", "127.0.0.2"));
        }
    }

    [Fact]
    public void MailboxIsVerifiedAtTheServer()
    {
        using (MainForm form = new MainForm())
        {
            form.Show();
            Assert.Equal("Requested mail action completed and OK", Validate(form, "root@mailer.example", "localhost"));
            Assert.Equal("Requested action not taken: mailbox unavailable", Validate(form, "nosuchuser@mailer.example", "localhost"));
            Assert.Equal("Failed to connect.", Validate(form, "root@mailer.example", "127.0.0.2"));
        }
    }

    [Fact]
    public void MailIsSentThroughMailerExample()
    {
        string subject = "MailUI test " + Guid.NewGuid();
        using (MainForm form = new MainForm())
        {
            form.Show();
            form.txtTo.Text = "root@mailer.example";
            form.txtSubject.Text = subject;
            form.txtBody.Text = "<p>Hello from MailUI</p>";
            form.btnSend.PerformClick();
            Assert.Equal("Mail sent.", form.lblSendResult.Text);
        }
        bool delivered = false;
        for (int i = 0; i < 50 && !delivered; i++)
        {
            Thread.Sleep(200);
            delivered = File.Exists("/var/mail/root") && File.ReadAllText("/var/mail/root").Contains(subject);
        }
        Assert.True(delivered, "the mail did not reach /var/mail/root");
        // postfix records in the Received header that the mail came over TLS.
        string mailbox = File.ReadAllText("/var/mail/root");
        int start = mailbox.LastIndexOf("\nFrom ", mailbox.IndexOf(subject)) + 1;
        Assert.Contains("using TLS", mailbox.Substring(start, mailbox.IndexOf(subject) - start));
    }
}
