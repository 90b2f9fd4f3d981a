using Mail;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MailUI
{
    class MainForm : Form
    {
        internal TextBox txtEmail = new TextBox();
        internal TextBox txtServer = new TextBox();
        internal NumericUpDown numTimeout = new NumericUpDown();
        internal Button btnValidate = new Button();
        internal Label lblValidateResult = new Label();
        internal TextBox txtTo = new TextBox();
        internal TextBox txtBcc = new TextBox();
        internal TextBox txtSubject = new TextBox();
        internal TextBox txtBody = new TextBox();
        internal Button btnSend = new Button();
        internal Label lblSendResult = new Label();
        private int top = 10;

        public MainForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Text = "MailUI";
            ClientSize = new Size(460, 470);
            numTimeout.Value = 10;
            btnValidate.Text = "Validate";
            btnValidate.Click += btnValidate_Click;
            txtBody.Multiline = true;
            btnSend.Text = "Send";
            btnSend.Click += btnSend_Click;

            AddRow("Email", txtEmail, 23);
            AddRow("Mail server", txtServer, 23);
            AddRow("Timeout (s)", numTimeout, 23);
            AddRow("", btnValidate, 25);
            AddRow("Result", lblValidateResult, 40);
            AddRow("To", txtTo, 23);
            AddRow("Bcc", txtBcc, 23);
            AddRow("Subject", txtSubject, 23);
            AddRow("Body", txtBody, 80);
            AddRow("", btnSend, 25);
            AddRow("Result", lblSendResult, 60);
        }

        private void AddRow(string caption, Control control, int height)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(10, top + 3), AutoSize = true });
            control.SetBounds(110, top, 330, height);
            Controls.Add(control);
            top += height + 7;
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            ValidateEmailAsync validator = new ValidateEmailAsync();
            if (validator.ValidStructure(txtEmail.Text) == false)
            {
                lblValidateResult.Text = "The email address is not valid.";
                return;
            }
            lblValidateResult.Text = validator.ValidateEmailID(txtEmail.Text, txtServer.Text, (int)numTimeout.Value);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string result = new clsemail().SendMailnoreply(txtTo.Text, txtBcc.Text, txtSubject.Text, txtBody.Text);
            lblSendResult.Text = result == string.Empty ? "Mail sent." : result;
        }
    }
}
