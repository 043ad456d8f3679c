// Stand-in for the mailing-list sign-up service: a local list kept in memory, no network.
using System.Collections.Generic;
using System.Text.RegularExpressions;

public delegate void EmailSubscribeResult(string message);

public class EmailSubscribe : UnityEngine.MonoBehaviour {
	/// <summary>
	/// The list's subscribers (addresses), shared for the process.
	/// </summary>
	public static List<string> subscribers = new List<string>();

	string apiKey;
	string listId;

	public void Setup(string apiKey, string listId) {
		this.apiKey = apiKey;
		this.listId = listId;
	}

	public void AddSubscriber(string name, string email, EmailSubscribeResult callback) {
		string message;
		if(string.IsNullOrEmpty(apiKey) || string.IsNullOrEmpty(listId))
			message = "List not set up";
		else if(!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
			message = "Invalid email address";
		else if(subscribers.Contains(email))
			message = "Email address already subscribed";
		else {
			subscribers.Add(email);
			message = "Success";
		}
		callback(message);
	}
}
