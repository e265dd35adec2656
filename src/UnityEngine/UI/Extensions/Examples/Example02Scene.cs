/*
 * On Start, builds twenty cell DTOs with the messages "Cell 0" through "Cell 19" and hands them to
 * the Example02 scroll view.
 */
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02Scene : MonoBehaviour
    {
        [SerializeField]
        private Example02ScrollView scrollView = default;

        void Start()
        {
            var list = Enumerable.Range(0, 20)
                .Select(i => new Example02CellDto() { Message = "Cell " + i })
                .ToList();

            scrollView.UpdateData(list);
        }
    }
}
