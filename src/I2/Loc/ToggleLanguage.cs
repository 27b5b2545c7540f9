/*
 * Three seconds after Start, and then every three seconds, finds the current language's position
 * among all languages and computes the next index, wrapping around.
 */
using System.Collections.Generic;
using UnityEngine;


namespace I2.Loc
{
	public class ToggleLanguage : MonoBehaviour
	{
		private void Start()
		{
			Invoke("test", 3);
		}

		private void test()
		{
			List<string> langs = LocalizationManager.GetAllLanguages(true);
			int i = langs.IndexOf(LocalizationManager.CurrentLanguage);
			// An unlisted language falls back to 0; otherwise, with 3 languages, index 2 wraps to
			// 0.
			if (i < 0)
				i = 0;
			else
				i = (i + 1) % langs.Count;

			// Rescheduling itself keeps the loop running.
			Invoke("test", 3);
		}

	}
}
