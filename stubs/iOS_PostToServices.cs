// Stand-in for the mail-composer plug-in: there is no mail composer here, so the mail is printed.
using System;

public static class iOS_PostToServices
{
	public static bool SendMail(string subject, string[] recipients, string body, string[] ccRecipients, string[] bccRecipients, byte[] attachment, string attachmentName)
	{
		Console.WriteLine("mail to " + string.Join(", ", recipients) + ": " + subject + "\n" + body);
		return true;
	}
}
