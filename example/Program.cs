// The start: does the engine's part of loading a scene and runs it.
public static class Program {
	public static void Main(string[] args) {
	}
}
