/*
 * Holds a static table of up to 16 sections, indexed 0 to 15. Awake creates a fresh table, so
 * AddSection only works after it. PinSet sets currentSection when the ball leaves a frame.
 */
using UnityEngine;

public class SectionManager : MonoBehaviour {
	private static int maxSections = 16;
	
	public static int currentSection = 0;
	
	private static Section[] sections;
	
	void Awake() {
		sections = new Section[maxSections];
	}
	
	public static void AddSection(Section section, int index) {
		sections[index] = section;
	}
	
	public static Section SectionAt(int index) {
		return sections[index];
	}
	
	public static Section CurrentSection() {
		return sections[currentSection];
	}
}
