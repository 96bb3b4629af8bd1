using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new scene through the example's start and plays it with its commands.
public class Play
{
	protected static GameManager GM { get { return Scene.GM; } }
	protected static PlayerManager PM { get { return Scene.PM; } }

	public Play()
	{
		Scene.Build();
		Host.Start();
	}

	// Runs the commands and returns what they printed.
	protected static string Do(params string[] Commands)
	{
		TextWriter Before = Console.Out;
		StringWriter Printed = new StringWriter();
		Console.SetOut(Printed);
		try
		{
			foreach(string C in Commands){Host.Command(C);}
		}
		finally
		{
			Console.SetOut(Before);
		}
		return Printed.ToString();
	}

	protected static GameObject Find(string Name)
	{
		return GameObject.Scene.Find(G => G.name==Name);
	}

	protected static string[] Saved()
	{
		return File.ReadAllLines("PlayerPrefs.txt");
	}

	protected static void Shoot(int Times = 1)
	{
		for (int i = 0; i < Times; i++){Do("press PlayerManager.FireWeaponButton", "frames 30");}
	}

	// Fires until every gangster of the shootout is down.
	protected static void KillAll()
	{
		for (int i = 0; i < 40 && GM.GangstersToKill>0; i++){Shoot();}
	}

	protected static void Combat()
	{
		Do("press PlayerManager.EnterCombatMode", "frames 65");
	}
}
