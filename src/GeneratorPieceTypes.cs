/// <summary>
/// Kinds of piece the generator can create: straight, up, down, left, right.
/// </summary>
public enum GeneratorPieceTypes {
	Straight, Up, Down, Left, Right
}
