// Stand-in for the host CAD application's shared services: its notification service and its
// exception management.
namespace AVEVA.SharedServices.Notifications.Contracts.DataContracts
{
    using System.Collections.Generic;

    /// <summary>
    /// A session's subscription to notifications.
    /// </summary>
    public class SubscriptionDataContract
    {
        public string FromDiscipline { get; set; }

        public string ModuleID { get; set; }

        public string ProjectID { get; set; }

        public string UserID { get; set; }

        public string SessionID { get; set; }

        public List<string> TopicList { get; set; }
    }
}

namespace AVEVA.SharedServices.Notifications.MessageHandler
{
    using System;
    using System.Collections.Concurrent;
    using AVEVA.SharedServices.Notifications.Contracts.DataContracts;

    /// <summary>
    /// The notification service: it keeps each session's subscription.
    /// </summary>
    public class MessageLogPublisher
    {
        private static readonly MessageLogPublisher Instance = new MessageLogPublisher();

        private readonly ConcurrentDictionary<string, SubscriptionDataContract> subscriptions =
            new ConcurrentDictionary<string, SubscriptionDataContract>();

        public static MessageLogPublisher GetInstance()
        {
            return Instance;
        }

        public void RegisterforNotifications(SubscriptionDataContract subscription)
        {
            this.subscriptions[subscription.SessionID] = subscription;
            Console.WriteLine(
                "Subscribed session {0}: project {1}, module {2}, user {3}",
                subscription.SessionID, subscription.ProjectID, subscription.ModuleID, subscription.UserID);
        }

        /// <summary>
        /// Gets the subscription registered for a session, or null.
        /// </summary>
        public SubscriptionDataContract GetSubscription(string sessionID)
        {
            SubscriptionDataContract subscription;
            return this.subscriptions.TryGetValue(sessionID, out subscription) ? subscription : null;
        }
    }
}

namespace AVEVA.SharedServices.ExceptionManagement
{
    using System;

    /// <summary>
    /// An exception that the host's exception management has recorded.
    /// </summary>
    public class ManagedException : Exception
    {
        public ManagedException(Exception exception, string source, int level)
            : base(exception.Message, exception)
        {
            Console.Error.WriteLine("{0}: {1}", source, exception.Message);
        }
    }
}
