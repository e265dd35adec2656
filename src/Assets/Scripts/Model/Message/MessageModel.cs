/*
 * Keeps the in-memory list of messages and counts how many are still unread.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Model.Message
{
	public class MessageModel : IMessageModel
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		/// <summary>
		/// Runs after injection and creates the list. Before this, List is null.
		/// </summary>
		[PostConstruct]
		public void OnPostConstruct()
		{
			List = new List<MessageVo>();
		}

		/// <summary>
		/// Counted afresh on each read, so status changes show up without any bookkeeping.
		/// </summary>
		public int UnreadMessageCount
		{
			get
			{
				return List.Count(message => message.Status == MessageState.Unread);
			}
		}

		public void AddMessage(MessageVo message)
		{
			List.Add(message);
		}

		public List<MessageVo> List
		{
			get;
			private set;
		}
	}
}
