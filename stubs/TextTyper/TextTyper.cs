// Stand-in for RedBlueGames' TextTyper: types a text into the Text on its object, a character every print delay, over frames.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RedBlueGames.Tools.TextTyper
{
    /// <summary>
    /// TypeText clears the Text and shows one more character each time the print delay has passed (all of them at once
    /// for no delay), raising CharacterPrinted with each; when the whole text shows it raises PrintCompleted. Skip
    /// shows the whole text at once and completes.
    /// </summary>
    public class TextTyper : MonoBehaviour
    {
        [Serializable]
        public class CharacterPrintedEvent : UnityEvent<string>
        {
        }

        public CharacterPrintedEvent CharacterPrinted = new CharacterPrintedEvent();
        public UnityEvent PrintCompleted = new UnityEvent();

        string target = "";
        int printed;
        float delay;
        float elapsed;
        bool typing;

        Text Label { get { return GetComponent<Text>(); } }

        public void TypeText(string text, float printDelay)
        {
            target = text ?? "";
            printed = 0;
            delay = printDelay;
            elapsed = 0f;
            typing = true;
            Label.text = "";
        }

        public void Skip()
        {
            if (!typing) return;
            printed = target.Length;
            Complete();
        }

        void Update()
        {
            if (!typing) return;
            elapsed += Time.deltaTime;
            while (typing && printed < target.Length && (delay <= 0f || elapsed >= delay))
            {
                elapsed -= Math.Max(delay, 0f);
                Label.text = target.Substring(0, ++printed);
                CharacterPrinted.Invoke(target[printed - 1].ToString());
            }
            if (typing && printed >= target.Length) Complete();
        }

        void Complete()
        {
            typing = false;
            Label.text = target;
            PrintCompleted.Invoke();
        }
    }
}
