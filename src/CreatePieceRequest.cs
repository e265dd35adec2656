/*
 * Carries the piece type to build when piece creation is requested.
 */
using UnityEngine;

// struct for passing information.
public struct CreatePieceRequest {
	public GeneratorPieceTypes pieceType;
}
