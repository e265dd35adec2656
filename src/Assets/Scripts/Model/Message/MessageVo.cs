/*
 * A plain message record with a title, body text and read status, kept in MessageModel's list.
 */
namespace Assets.Scripts.Model.Message
{
	public class MessageVo
	{
		public string Title;
		public string Content;
		public MessageState Status;
	}
}
