/*
 * Data for one Example02 carousel cell: only the text the cell shows.
 */
namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02CellDto
    {
        public string Message;
    }
}
