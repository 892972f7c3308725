/*
 * Self-typed colleague contract: each colleague holds a Mediator of its own type and receives
 * named messages with an argument.
 */
namespace ServiceControl
{
    public interface IColleague<T> where T : IColleague<T>
    {
        Mediator<T> Mediator { get; }
        void MessageNotification(string message, object args);
    }

    public static class Messages
    {
        public const string ServiceOperationCompleted = "ServiceOperationCompleted";
    }
}
