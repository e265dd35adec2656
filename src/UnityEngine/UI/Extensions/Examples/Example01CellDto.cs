/*
 * Data for one Example01 carousel cell: only the text the cell shows.
 */
namespace UnityEngine.UI.Extensions.Examples
{
    public class Example01CellDto
    {
        public string Message;
    }
}
