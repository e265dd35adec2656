/// <summary>
/// Event ids driving the piece generator, from piece requests through bridge building to
/// completion.
/// </summary>
public enum GeneratorEvents { 
	RequestCreatePiece, RequestStartPiece, RequestFinishPiece, RequestGenerate, ExitToEditor, BuildRopeBridge, BuildBridge, GenerationComplete 
}
