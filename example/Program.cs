// The start: does Unity's part for the scene. It runs Start on every component, then reads commands,
// one a line: frames N, press OBJECT.METHOD, touch NAME, set OBJECT.FIELD VALUE, print OBJECT.PATH.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Scene.Build();
		Start();
		string Line;
		while((Line = Console.ReadLine())!=null){Command(Line);}
	}

	// Unity's magic methods are found by name, public or not.
	static void Call(Component C, string Method, params object[] Arguments)
	{
		MethodInfo M = C.GetType().GetMethod(Method, BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
		if(M!=null){M.Invoke(C, BindingFlags.DoNotWrapExceptions, null, Arguments, null);}
	}

	static void Each(string Method, GameObject[] Objects, params object[] Arguments)
	{
		foreach(GameObject G in Objects)
		{
			foreach(Component C in G.Components.ToArray())
			{
				if(G.activeInHierarchy){Call(C, Method, Arguments);}
			}
		}
	}

	public static void Start()
	{
		Each("Start", GameObject.Scene.ToArray());
	}

	public static void Frames(int Count)
	{
		for (int i = 0; i < Count; i++)
		{
			Time.deltaTime = 1/60f;
			Each("Update", GameObject.Scene.ToArray());
		}
	}

	// The component of OBJECT (an active object's name or an active component's class) that has the
	// member (a method without arguments, a field, a property); null after saying what is missing.
	static Component Owner(string Path, Func<Type,string,bool> Has, out string[] Parts)
	{
		Parts = Path.Split('.');
		string Name = Parts[0];
		GameObject G = GameObject.Scene.Find(O => O.activeInHierarchy && (O.name==Name || O.Components.Exists(C => C.GetType().Name==Name)));
		if(G==null){Console.WriteLine("no active object "+Name); return null;}
		string Member = Parts.Length>1 ? Parts[1] : "";
		Component Found = G.Components.Find(C => Has(C.GetType(), Member));
		if(Found==null){Console.WriteLine("no member '"+Member+"' on "+Name);}
		return Found;
	}

	public static void Command(string Line)
	{
		string[] Words = Line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if(Words.Length==0 || Words[0].StartsWith("#")){return;}
		string Argument = Words.Length>1 ? Words[1] : "";
		string[] Parts;
		Component C;
		switch(Words[0])
		{
		case "frames":
			Frames(int.Parse(Argument));
			break;
		case "press":
			C = Owner(Argument, (T,M) => T.GetMethod(M, Type.EmptyTypes)!=null, out Parts);
			if(C!=null){C.GetType().GetMethod(Parts[1], Type.EmptyTypes).Invoke(C, BindingFlags.DoNotWrapExceptions, null, null, null);}
			break;
		case "touch":
			GameObject Target = GameObject.Scene.Find(G => G.activeInHierarchy && G.name==Argument)
				?? GameObject.Scene.Find(G => G.activeInHierarchy && G.name.StartsWith(Argument));
			Collider Zone = Target==null ? null : Target.GetComponent<Collider>();
			if(Zone==null){Console.WriteLine("nothing to walk into named "+Argument); break;}
			Each("OnTriggerEnter", new[]{Scene.PM.gameObject}, Zone);
			break;
		case "set":
			C = Owner(Argument, (T,M) => T.GetField(M)!=null, out Parts);
			if(C!=null && Words.Length>2)
			{
				FieldInfo F = C.GetType().GetField(Parts[1]);
				F.SetValue(C, Parse(Words[2], F.FieldType));
			}
			break;
		case "print":
			C = Owner(Argument, (T,M) => T.GetField(M)!=null || T.GetProperty(M)!=null, out Parts);
			if(C!=null){Console.WriteLine(Argument+" = "+Print(C, Parts));}
			break;
		default:
			Console.WriteLine("unknown command "+Words[0]);
			break;
		}
	}

	// The value at the end of the path, read field by field or property by property.
	static string Print(object Value, string[] Parts)
	{
		for (int i = 1; i < Parts.Length && Value!=null; i++)
		{
			Type T = Value.GetType();
			FieldInfo F = T.GetField(Parts[i]);
			PropertyInfo P = T.GetProperty(Parts[i]);
			if(F==null && P==null){return "no member '"+Parts[i]+"' on "+T.Name;}
			Value = F!=null ? F.GetValue(Value) : P.GetValue(Value);
		}
		return Value is int[] Numbers ? string.Join(",", Numbers) : Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "null";
	}

	// A number, true/false, x,y for a Vector2, a,b,c for an int array.
	static object Parse(string Text, Type T)
	{
		string[] Items = Text.Split(',', StringSplitOptions.RemoveEmptyEntries);
		if(T==typeof(Vector2)){return new Vector2(float.Parse(Items[0], CultureInfo.InvariantCulture), float.Parse(Items[1], CultureInfo.InvariantCulture));}
		if(T==typeof(int[])){return Array.ConvertAll(Items, int.Parse);}
		return Convert.ChangeType(Text, T, CultureInfo.InvariantCulture);
	}
}
