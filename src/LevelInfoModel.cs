/*
 * The level editor's model of the level being built: the road piece placed last (InputView sets
 * it; LevelInfoView shows it).
 */
using UnityEngine;

public class LevelInfoModel
{
    public GameObject currentPiece;
}
