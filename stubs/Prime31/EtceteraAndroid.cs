// Stands in for EtceteraAndroid, the plugin that opens the phone's e-mail composer and the
// "rate this app" prompt. Nothing is sent or shown: it prints what it was asked.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Engine.Print("etcetera: showEmailComposer to='" + toAddress + "' subject='" + subject + "' body='" + text + "' attachment=" + attachmentFilePath);
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Engine.Print("etcetera: askForReview '" + title + "' '" + message + "'");
	}
}
