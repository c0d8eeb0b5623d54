namespace ValteMex.NetFlowRealtime.UI
{
	/// <summary>
	/// Window styles set through CreateParams.
	/// </summary>
	enum WS_STYLES
	{
		WS_EX_TRANSPARENT = 0x20
	}
}
