using System;
using UnityEngine;

/// <summary>
/// Starts the game: builds level 0 and plays it through the text host on standard input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		new TextHost(Scene.Build).Run(Console.In, Console.Out);
	}
}
