/*
 * Lists the four blend modes that Spine data can name for drawing.
 */
namespace Spine {
public enum BlendMode {
	Normal,
	Additive,
	Multiply,
	Screen
}
}
