/*
 * Reuses the LoginOffice365 login, with its own dialog title and EWS host name.
 */
namespace GarnoTor
{
    public class AmazonWorkmailLogin : LoginOffice365
    {
        public AmazonWorkmailLogin()
        {
            box_title = "Login to Amazon WorkMail Account";
            domain_name = "ews.mail.us-east-1.awsapps.com";
        }
    }
}
