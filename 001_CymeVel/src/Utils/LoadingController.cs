/*
 * Keeps a page's wait cursor showing while any registered loading key is still pending. Register
 * adds a key, with an optional callback, and sets the wait cursor; Trigger runs and removes that
 * key's callback, and restores the arrow cursor once no keys remain.
 */
namespace CymeVel.Utils
{
    using System;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.Windows.Input;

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
            if(_page.Cursor != Cursors.Wait)
                _page.Cursor = Cursors.Wait;

            // Registering a key twice keeps the first callback and drops the second one.
            if(!_subscriptions.ContainsKey(key))
                _subscriptions.Add(key, callback);
        }

        public void Register(string key)
        { Register(key, null); }

        public void Trigger(string key)
        {
            if(_subscriptions.ContainsKey(key))
            {
                if(_subscriptions[key] != null)
                    _subscriptions[key]();
                _subscriptions.Remove(key);
            }

            // This check also runs for unknown keys, so a Trigger made while nothing is registered
            // resets the cursor to the arrow.
            if(_subscriptions.Count.Equals(0))
                _page.Cursor = Cursors.Arrow;
        }
    }
}
