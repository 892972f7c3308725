/*
 * Broadcasts a message and argument to the registered colleagues in registration order. A
 * duplicate registration is notified twice, and Unregister removes one entry.
 */
using System.Collections.Generic;

namespace ServiceControl
{
    public class Mediator<T> where T : IColleague<T>
    {
        private readonly List<T> colleagues = new List<T>();

        public void Register(T colleague)
        {
            colleagues.Add(colleague);
        }

        public void Unregister(T colleague)
        {
            colleagues.Remove(colleague);
        }

        public void NotifyColleagues(string message, object args)
        {
            // Iterates a copy, so a colleague may register or unregister while being notified.
            foreach (T colleague in colleagues.ToArray())
            {
                colleague.MessageNotification(message, args);
            }
        }
    }
}
