/*
 * Checks, on a freshly reset engine, that a sent message's arguments reach its subscribers in the
 * order they subscribed, that the string name, the UIMessages constant and the MessageKey constant
 * all reach the same subscribers, and that an unsubscribed handler gets nothing more.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MessagingTests
    {
        [Fact]
        public void SentMessageReachesEverySubscriberInOrderUntilUnsubscribed()
        {
            Engine.Reset();
            StaticState.Reset();
            var temp_service = new GameObject("MessageService").AddComponent<MessageService>();
            var temp_calls = new List<string>();
            MessageHandler temp_first = a_data => temp_calls.Add("first " + a_data[0] + " " + a_data[1]);
            MessageHandler temp_second = a_data => temp_calls.Add("second " + a_data[0]);
            temp_service.Subscribe(UIMessages.UPDATE_WALLET, temp_first);
            temp_service.Subscribe(MessageKey.UPDATE_WALLET, temp_second);

            temp_service.Send("UPDATE_WALLET", 5, "gems");
            temp_service.Unsubscribe("UPDATE_WALLET", temp_first);
            temp_service.Send("UPDATE_WALLET", 6, "gold");
            // No handler is subscribed to this name, and the one subscribed just after is not
            // called with it.
            temp_service.Send("NOT_A_MESSAGE", 7);
            temp_service.Subscribe("NOT_A_MESSAGE", temp_first);

            Assert.Equal(new[] { "first 5 gems", "second 5", "second 6" }, temp_calls);
        }
    }
}
