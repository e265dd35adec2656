/*
 * The editor's read-out of the piece placed last: shows the name of LevelInfoModel.currentPiece
 * each frame, or nothing when there is none (a cleared level's pieces are destroyed).
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoView : EventView
{
    public Text currentPieceText;

    [Inject]
    public LevelInfoModel levelInfoModel { get; set; }

    private void LateUpdate()
    {
        GameObject piece = levelInfoModel.currentPiece;
        currentPieceText.text = piece != null ? "Piece : " + piece.name : string.Empty;
    }
}
