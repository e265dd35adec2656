/*
 * Example02 carousel with a highlight on the selected cell. A shared context carries the selected
 * index and a press callback to the cells. Both taps on a cell and selection reported by the
 * controller update that index and redraw the cells.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// It is an example of a scroll view that inherits "FancyScrollView"
    /// </summary>
    /// <remarks>
    /// Like Example01, the UI is composed as a carousel.
    /// This sample shows dynamic highlight colors as a mechanism to show the currently selected cell.
    /// </remarks>
    public class Example02ScrollView : FancyScrollView<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField]
        private ScrollPositionController scrollPositionController = default;

        protected override void Awake()
        {
            // The listeners and the context are set before base.Awake, so the context already
            // exists when the base setup runs.
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
            scrollPositionController.OnItemSelected.AddListener(CellSelected);
            SetContext(new Example02ScrollViewContext
            {
                OnPressedCell = OnPressedCell
            });
            base.Awake();
        }

        public void UpdateData(List<Example02CellDto> data)
        {
            cellData = data;
            scrollPositionController.SetDataCount(cellData.Count);

            UpdateContents();
        }

        private void OnPressedCell(Example02ScrollViewCell cell)
        {
            // A pressed cell is scrolled to, with 0.4f as the second argument, and marked selected
            // at once, without waiting for OnItemSelected.
            scrollPositionController.ScrollTo(cell.DataIndex, 0.4f);
            context.SelectedIndex = cell.DataIndex;

            UpdateContents();
        }

        private void CellSelected(int cellIndex)
        {
            // Called from the controller's OnItemSelected; it moves the highlight without starting
            // a scroll.
            context.SelectedIndex = cellIndex;

            UpdateContents();
        }
    }
}
