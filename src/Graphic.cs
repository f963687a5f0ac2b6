using System.Collections.Generic;

/// <summary>
/// A drawing surface for the table's and the balls' draw methods: it keeps the clip and the
/// shapes drawn, in physics units.
/// </summary>
public class Graphic
{
	public int clipX, clipY, clipWidth, clipHeight;
	public List<string> drawn = new List<string> ();

	public void setClip (int x, int y, int width, int height)
	{
		clipX = x;
		clipY = y;
		clipWidth = width;
		clipHeight = height;
	}

	public void drawImage (int x, int y, int anchor)
	{
		drawn.Add ("image " + x + "," + y);
	}

	public void drawArc (int x, int y, int width, int height, int startAngle, int arcAngle)
	{
		drawn.Add ("arc " + x + "," + y + " " + width + "x" + height + " " + startAngle + "+" + arcAngle);
	}

	public void drawLine (int x1, int y1, int x2, int y2)
	{
		drawn.Add ("line " + x1 + "," + y1 + " " + x2 + "," + y2);
	}
}
