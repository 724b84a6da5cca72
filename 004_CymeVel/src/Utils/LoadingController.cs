/*
 * Shows a wait cursor on a page while named loading tasks are pending and restores the arrow once
 * the last one is triggered. Register adds a key with an optional callback; Trigger runs that
 * callback and removes the key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace CymeVel.Utils
{
    public class LoadingController
    {
        private readonly Page _page;
        private readonly Dictionary<string, Action> _subscriptions;

        public LoadingController(Page page)
        {
            _subscriptions = new Dictionary<string, Action>();
            _page = page;
        }

        public void Register(string key, Action callback)
        {
            if (_page.Cursor != Cursors.Wait)
            {
                _page.Cursor = Cursors.Wait;
            }

            // A duplicate key keeps its first callback; the new one is dropped.
            if (!_subscriptions.ContainsKey(key))
            {
                _subscriptions.Add(key, callback);
            }
        }
        public void Register(string key)
        {
            Register(key, null);
        }

        public void Trigger(string key)
        {
            if (_subscriptions.ContainsKey(key))
            {
                _subscriptions[key]?.Invoke();
                _subscriptions.Remove(key);
            }

            // Checked even when the key was unknown, so triggering with nothing pending also
            // resets the cursor.
            if (_subscriptions.Count.Equals(0))
            {
                _page.Cursor = Cursors.Arrow;
            }
        }
    }
}
