// The start: plays Escape102 here. Reads typed commands from standard input, one a line, and prints what changed.
//   tap NAME [METHOD] [ARG]   METHOD (default OnClick) with ARG (int or true/false) on the active object NAME, one frame
//   down NAME X Y | move X Y | up    press, drag, release the pointer over the EventTrigger of NAME
//   wait S                    S seconds of frames, 30 a second
//   dump [NAME]               the active objects under NAME (default every root) with their texts
//   quit                      (also the end of input)
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Escape102Host.RealTime = true;
		Escape102Host.Start();
		Escape102Host.PrintChanges();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Escape102Host.Command(line))
				break;
		}
		return 0;
	}
}
