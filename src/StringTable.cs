/*
 * Returns the text for a Strings value by using its number as an index into texts; the
 * three-argument Get replaces each occurrence of token, such as %0, with value.
 */
using UnityEngine;

public enum Strings { UNLOCK_LEVEL, UNLOCK_BALL, EMAIL_ADDRESS_ERROR, EMAIL_NET_ERROR }

public class StringTable {
	// One text per Strings entry, in the enum's order.
	static string[] texts = {
		"Unlock this level for %0 coins?",
		"Unlock this ball for %0 coins?",
		"Please enter a valid e-mail address.",
		"Could not reach the network. Please try again later."
	};

	public static string Get(Strings id) {
		return texts[(int)id];
	}

	public static string Get(Strings id, string token, string value) {
		return Get(id).Replace(token, value);
	}
}
