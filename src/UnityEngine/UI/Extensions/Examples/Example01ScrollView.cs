/*
 * Example01 carousel: connects a ScrollPositionController to the inherited FancyScrollView, so
 * that controller position updates reach UpdatePosition, and loads cell data through UpdateData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// It is an example of a scroll view that inherits "FancyScrollView"
    /// </summary>
    public class Example01ScrollView : FancyScrollView<Example01CellDto>
    {
        [SerializeField]
        private ScrollPositionController scrollPositionController = default;

        protected override void Awake()
        {
            base.Awake();

            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
        }

        public void UpdateData(List<Example01CellDto> data)
        {
            // The data is stored first and its count is given to the controller, and only then
            // does UpdateContents redraw the cells.
            cellData = data;
            scrollPositionController.SetDataCount(cellData.Count);

            UpdateContents();
        }
    }
}
