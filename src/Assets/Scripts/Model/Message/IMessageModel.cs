/*
 * Contract for a message list, with a method to add a message and an unread count.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Message
{
    public interface IMessageModel
    {
        int UnreadMessageCount { get; }
        void AddMessage(MessageVo message);
        List<MessageVo> List { get; }
    }
}
