namespace OutlookCVAddIn2010
{
    using Microsoft.Office.Interop.Outlook;

    public class SendViewModel
    {
        /// <summary>
        /// Shows the stock reply, with the CV attached, to the agent's email; the user sends it.
        /// </summary>
        /// <returns>the agent's email address</returns>
        public string ShowReply(MailItem mail)
        {
            var cv = CVModel.Instance;
            // The text before the first space; a name with no space is used whole.
            var firstName = mail.SenderName.Split(' ')[0];

            MailItem reply = mail.Reply();
            // The stock text goes above the quoted original that Reply placed in the body.
            reply.Body = cv.Salutation + " " + firstName + ",\n\n" + cv.Message + reply.Body;
            // Throws when the CV file does not exist, and the reply is then never displayed.
            reply.Attachments.Add(cv.PathToCV);
            reply.BCC = cv.HomeEmailAddress;
            reply.Display();

            return mail.SenderEmailAddress;
        }
    }
}
