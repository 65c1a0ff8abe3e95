// Stands in for the Terms plug-in (terms of service and age check; Terms and its enums). Not the
// real SDK: the age check answers as its setting says, through the object and method the game
// registered for each callback, by SendMessage as the plug-in would. Answers come at once.
using System.Collections.Generic;
using UnityEngine;

public static class Terms
{
	public enum AgeVerificationCallbackIdentifier
	{
		ON_AGE_VERIFICATION_PENDING_DIALOG_DISPLAY,
		ON_AGE_VERIFICATION_CRITERIA_MET,
		ON_AGE_VERIFICATION_CRITERIA_NOT_MET
	}

	public enum ComplianceLevel
	{
		NO_PP10
	}

	// Setting (the host fills it from --age): the player's answer meets the age criteria.
	public static bool AgeCriteriaMet;

	static Dictionary<AgeVerificationCallbackIdentifier, string[]> callbacks;

	static Terms()
	{
		Reset();
	}

	/// <summary>
	/// Default setting (criteria met), no callbacks registered.
	/// </summary>
	public static void Reset()
	{
		AgeCriteriaMet = true;
		callbacks = new Dictionary<AgeVerificationCallbackIdentifier, string[]>();
	}

	public static void registerForTermsNotification(AgeVerificationCallbackIdentifier identifier, string objectName, string methodName)
	{
		callbacks[identifier] = new string[] { objectName, methodName };
	}

	/// <summary>
	/// Opens the age check: the pending dialog shows, then the player's answer arrives.
	/// </summary>
	public static void initialiseTermsSession(bool option, bool debugEnabled, ComplianceLevel complianceLevel)
	{
		Send(AgeVerificationCallbackIdentifier.ON_AGE_VERIFICATION_PENDING_DIALOG_DISPLAY);
		Debug.Log("Terms: age check answered, criteria " + (AgeCriteriaMet ? "met" : "not met"));
		Send(AgeCriteriaMet ? AgeVerificationCallbackIdentifier.ON_AGE_VERIFICATION_CRITERIA_MET : AgeVerificationCallbackIdentifier.ON_AGE_VERIFICATION_CRITERIA_NOT_MET);
	}

	public static void showTermsUI()
	{
		Debug.Log("Terms: showing the terms of service and privacy policy");
	}

	static void Send(AgeVerificationCallbackIdentifier identifier)
	{
		string[] target;
		if(callbacks.TryGetValue(identifier, out target))
		{
			SendToObject(target[0], target[1], identifier.ToString());
		}
	}

	/// <summary>
	/// Delivers a callback as the native side does: to the object of that name, by SendMessage.
	/// </summary>
	internal static void SendToObject(string objectName, string methodName, string message)
	{
		GameObject target = GameObject.Find(objectName);
		if(target == null)
		{
			Debug.LogError("SendMessage: object " + objectName + " not found!");
			return;
		}
		target.SendMessage(methodName, message);
	}
}
