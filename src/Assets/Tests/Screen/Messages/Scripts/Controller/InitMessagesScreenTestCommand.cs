/*
 * Fills the message model with four sample messages, then shows the messages screen after first
 * passing through the loading screen.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model.Message;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Messages.Scripts.Controller
{
    public class InitMessagesScreenTestCommand : EventCommand
    {
        [Inject]
        public IMessageModel messageModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            // The samples alternate between Unread and Read and grow in content length, so the
            // screen gets both states and several text lengths to display.
            messageModel.AddMessage(new MessageVo
            {
                Content = "message",
                Status = MessageState.Unread,
                Title = "Naber"
            });
            messageModel.AddMessage(new MessageVo
            {
                Content = "message message",
                Status = MessageState.Read,
                Title = "Naber1"
            });
            messageModel.AddMessage(new MessageVo
            {
                Content = "message message message",
                Status = MessageState.Unread,
                Title = "Naber2"
            });
            messageModel.AddMessage(new MessageVo
            {
                Content = "message message message message",
                Status = MessageState.Read,
                Title = "Naber3"
            });
            // Requested after the four AddMessage calls, so the model already holds them when the
            // messages screen is asked for.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.MessagesScreen);
        }
    }
}
