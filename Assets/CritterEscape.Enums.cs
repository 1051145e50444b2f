using UnityEngine;

public partial class CritterEscape : MonoBehaviour
{
		// Production APIs Available
		public enum ProductionAPIs
		{
			/// <summary>
			/// Only IXDALOR is tested here, where it picks the first-run control default.
			/// </summary>
			NONE,
			CRYSTAL,
			IXDALOR
		}
	
		// Supported Languages
		public enum SupportedLanguages
		{
			ENGLISH,
			MANDARIN,
			FRENCH,
			ITALIAN,
			GERMAN,
			SPANISH,
			KOREAN,
			JAPANESE,
			PORTUGEUSE,
			HINDI,
			SWEDISH,
			DANISH,
			DUTCH,
			NORWEGIAN,
			RUSSIAN,
			ARABIC
	
		}
		
		// Challenge Types
		public enum ChallengeTypes
		{
			None,
			Greedy,
			Speedy,
			Sneaky,
			Bully,
			Risky,
			Heroic,
			Showoff,
			Clever,
			Training,
			Bonus,
			Butterflies
		}
		
		// Control Schemes
		public enum ControlSchemes
		{
			/// <summary>
			/// Only JoystickFixed and PathDrawing come back from a save; the D-pad schemes only
			/// position DFocus through SetDpadFocus.
			/// </summary>
			JoystickLoose,
			JoystickFixed,
			DPadLeft,
			DPadRight,
			PathDrawing
		}
}
