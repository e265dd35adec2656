/*
 * On Start, builds twenty cell DTOs with the messages "Cell 0" through "Cell 19" and hands them to
 * the Example01 scroll view.
 */
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example01Scene : MonoBehaviour
    {
        [SerializeField]
        private Example01ScrollView scrollView = default;

        void Start()
        {
            var list = Enumerable.Range(0, 20)
                .Select(i => new Example01CellDto() { Message = "Cell " + i })
                .ToList();

            scrollView.UpdateData(list);
        }
    }
}
