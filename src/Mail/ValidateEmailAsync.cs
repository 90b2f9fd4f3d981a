using MailUI;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net.Mail;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Mail
{
    class ValidateEmailAsync
	{
        public bool ValidStructure(string Email)
        {
            try
            {
                MailAddress obj = new MailAddress(Email);
                return obj.Address == Email;
            }
            catch
            {
                return false;
            }
        }
		
		private string GetResponseCodeMessage(string message)
        {
            string[] response = message.Split(' ');
            string ResponseCode = string.Empty;
            try
            {
                ResponseCode = Regex.Replace(response[0], "[A-Za-z ]", "").Split('-')[0];
            }
            catch (Exception ex)
            {
                ex.ToString();
                ResponseCode = Regex.Replace(response[0], "[A-Za-z ]", "");
            }
            string Out = string.Empty;

            switch (ResponseCode)
            {
                case "211":
                    Out = "System status / system help reply";
                    break;
                case "214":
                    Out = "Help message";
                    break;
                case "220":
                    Out = "Domain service ready";
                    break;
                case "221":
                    Out = "Domain service closing transmission channel";
                    break;
                case "250":
                    Out = "Requested mail action completed and OK";
                    break;
                case "251":
                    Out = "Not Local User, forward email to forward path";
                    break;
                case "252":
                    Out = "Cannot Verify user, will attempt delivery later";
                    break;
                case "253":
                    Out = "Pending messages for node started";
                    break;
                case "354":
                    Out = "Start mail input; end with .";
                    break;
                case "355":
                    Out = "Octet-offset is the transaction offset";
                    break;
                case "421":
                    Out = "Domain service not available, closing transmission channel";
                    break;
                case "432":
                    Out = "Domain service not available, closing transmission channel";
                    break;
                case "450":
                    Out = "Requested mail action not taken: mailbox unavailable. request refused";
                    break;
                case "451":
                    Out = "Requested action aborted: local error in processing Request is unable to be processed, try again";
                    break;
                case "452":
                    Out = "Requested action not taken: insufficient system storage";
                    break;
                case "453":
                    Out = "No mail";
                    break;
                case "454":
                    Out = "TLS not available due to temporary reason. Encryption required for requested authentication mechanism";
                    break;
                case "458":
                    Out = "Unable to queue messages for node";
                    break;
                case "459":
                    Out = "Node not allowed: reason";
                    break;
                case "500":
                    Out = "Syntax error, command unrecognized";
                    break;
                case "501":
                    Out = "Syntax error in parameters or arguments";
                    break;
                case "502":
                    Out = "Command not implemented";
                    break;
                case "503":
                    Out = "Bad sequence of commands";
                    break;
                case "504":
                    Out = "Command parameter not implemented";
                    break;
                case "510":
                    Out = "Check the recipient address";
                    break;
                case "512":
                    Out = "Domain can not be found. Unknown host.";
                    break;
                case "515":
                    Out = "Destination mailbox address invalid";
                    break;
                case "517":
                    Out = "Problem with senders mail attribute, check properties";
                    break;
                case "521":
                    Out = "Domain does not accept mail";
                    break;
                case "522":
                    Out = "Recipient has exceeded mailbox limit";
                    break;
                case "523":
                    Out = "Server limit exceeded. Message too large";
                    break;
                case "530":
                    Out = "Access Denied. Authentication required";
                    break;
                case "531":
                    Out = "Mail system Full";
                    break;
                case "533":
                    Out = "Remote server has insufficient disk space to hold email";
                    break;
                case "534":
                    Out = "Authentication mechanism is too weak. Message too big";
                    break;
                case "535":
                    Out = "Multiple servers using same IP. Required Authentication";
                    break;
                case "538":
                    Out = "Encryption required for requested authentication mechanism";
                    break;
                case "540":
                    Out = "Email address has no DNS Server";
                    break;
                case "541":
                    Out = "No response from host";
                    break;
                case "542":
                    Out = "Bad Connection";
                    break;
                case "543":
                    Out = "Routing server failure. No available route";
                    break;
                case "546":
                    Out = "Email looping";
                    break;
                case "547":
                    Out = "Delivery time-out";
                    break;
                case "550":
                    Out = "Requested action not taken: mailbox unavailable";
                    break;
                case "551":
                    Out = "User not local; please try forward path";
                    break;
                case "552":
                    Out = "Requested mail action aborted: exceeded storage allocation";
                    break;
                case "553":
                    Out = "Requested action not taken: mailbox name not allowed";
                    break;
                case "554":
                    Out = "Transaction failed";
                    break;
                default:
                    break;
            }
            return Out;
        }

        public string ValidateEmailID(string email, string mx, int timeout)
        {
            ArrayList responselist = new ArrayList();
            string FinalResponseCode = string.Empty;
            string ResponseInStr= string.Empty;
            string fromResponseCode = string.Empty;
            string rcptResponseCode = string.Empty;
            string RCPTResponseCodeWithMessage = string.Empty;
            string Response = string.Empty;

            try
            {
                if (email.Contains("gmail"))
                {
                    mx = "gmail-smtp-in.l.google.com";
                }
                TcpClient tcpClient = new TcpClient();
                IAsyncResult tcpClientconnection = tcpClient.BeginConnect(mx, 25, null, null);
                tcpClientconnection.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeout));
                if (tcpClient.Connected == false)
                {
                    FinalResponseCode = "Failed to connect.";
                }
                else
                {
                    string CRLF = "\r\n";
                    byte[] dataBuffer;
                    string fromAddress = @"verifier@mailcheck.example";
                    NetworkStream networkStream = tcpClient.GetStream();
                    StreamReader reader = new StreamReader(networkStream);

                    try
                    {
                        Response = reader.ReadLine();
                        ResponseInStr = Response;
                        responselist.Add(ResponseInStr);
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        Response = "Connection Failure";
                        ResponseInStr = "Connection Failure";
                    }

                    try
                    {
                        dataBuffer = BytesFromString("HELO CheckerHere" + CRLF);
                        networkStream.Write(dataBuffer, 0, dataBuffer.Length);
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        Response = ResponseInStr;
                    }

                    try
                    {
                        Response = reader.ReadLine();
                        fromResponseCode = Response;
                        responselist.Add(fromResponseCode);
                    }
                    catch (Exception)
                    {
                        Response = ResponseInStr;
                        fromResponseCode = ResponseInStr;
                    }
                    try
                    {
                        dataBuffer = BytesFromString("MAIL FROM:<" + fromAddress + ">" + CRLF);
                        networkStream.Write(dataBuffer, 0, dataBuffer.Length);
                    }
                    catch (Exception)
                    {
                        Response = ResponseInStr;
                        fromResponseCode = ResponseInStr;
                    }

                    try
                    {
                        Response = reader.ReadLine();
                        rcptResponseCode = Response;
                        responselist.Add(rcptResponseCode);
                    }
                    catch (Exception)
                    {
                        Response = fromResponseCode;
                        rcptResponseCode = fromResponseCode;
                    }

                    try
                    {
                        dataBuffer = BytesFromString("RCPT TO:<" + email.Replace("\r", "").Replace("\n", "") + ">" + CRLF);
                        networkStream.Write(dataBuffer, 0, dataBuffer.Length);
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        Response = fromResponseCode;
                        rcptResponseCode = fromResponseCode;
                    }

                    try
                    {
                        Response = reader.ReadLine();
                        RCPTResponseCodeWithMessage = Response;
                        responselist.Add(RCPTResponseCodeWithMessage);
                    }
                    catch (Exception)
                    {
                        Response = rcptResponseCode;
                        RCPTResponseCodeWithMessage = rcptResponseCode;
                    }


                    try
                    {
                        Response = Response.Replace(email, "");
                        rcptResponseCode = Response;
                        responselist.Add(rcptResponseCode);
                        
                    }
                    catch (Exception)
                    {
                        Response = RCPTResponseCodeWithMessage;
                        rcptResponseCode = RCPTResponseCodeWithMessage;
                    }

                    int Message550 = 0;
                    if (RCPTResponseCodeWithMessage.Contains("550"))
                    {
                        Message550 = 1;
                    }

                    try
                    {
                        dataBuffer = BytesFromString("QUIT" + CRLF);
                        networkStream.Write(dataBuffer, 0, dataBuffer.Length);
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        Response = RCPTResponseCodeWithMessage;
                        rcptResponseCode = RCPTResponseCodeWithMessage;
                    }

                    try
                    {
                        tcpClient.Close();
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        Response = RCPTResponseCodeWithMessage;
                        rcptResponseCode = RCPTResponseCodeWithMessage;
                    }
                   
                    
                    if (Message550== 1)
                    {
                        FinalResponseCode = GetResponseCodeMessage("550");
                    }
                    else
                    {
                        FinalResponseCode = GetResponseCodeMessage(Response);
                    }

                    if (FinalResponseCode == string.Empty)
                    {
                        FinalResponseCode = Response;
                    }
                    Message550 = 0;

                   

                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                if (ResponseInStr.Contains("550"))
                {
                    FinalResponseCode = GetResponseCodeMessage("550");
                }
                else
                {
                    FinalResponseCode = "Failed to Connect";
                }
                
                return FinalResponseCode;
            }

            return FinalResponseCode;
        }

        private byte[] BytesFromString(string str)
        {
            byte[] bytes = null;
            try
            {
                bytes = Encoding.ASCII.GetBytes(str);
            }
            catch (Exception e)
            {
                e.ToString();
            }

            return bytes;

        }

        private int GetResponseCode(string ResponseString)
        {
            int RetValue = 0;
            try
            {
                RetValue = int.Parse(ResponseString.Substring(0, 3));
            }
            catch(Exception e)
            {
                e.ToString();
            }

            return RetValue;
        }

    }
}
