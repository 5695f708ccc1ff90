/*
 * Holds screen width and height plus five named text fonts as public, mutable value-type fields.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using GalveDex.XML.Structure.Enums;

public struct DeviceProperties
{
	public int ScreenWidth;
	public int ScreenHeight;
	public Font MinTextFont;
	public Font BtnTextFont;
	public Font MidTextFont;
	public Font TextFont;
	public Font MaxTextFont;
}
