/*
 * Carries the text a user submitted from the chat input box to InputEntered subscribers.
 */
using System;

namespace Clitch.Controls
{
    public class InputEnteredEventArgs : EventArgs
    {
        public string Input { get; private set; }

        public InputEnteredEventArgs(string input)
        {
            this.Input = input;
        }
    }
}
