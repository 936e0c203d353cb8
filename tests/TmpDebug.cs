using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
public class TmpDebug
{
	[Fact]
	public void Dbg()
	{
		using var g = new Game();
		g.StartLevel("GuardsLevel");
		foreach (string l in File.ReadAllLines("/tmp/dbg/cmds.txt")) {
			if (l.StartsWith("?")) { var c = GameObject.Find(l.Substring(1).Trim()).GetComponent<Chasing>();
				foreach (var f in typeof(Chasing).GetFields(BindingFlags.NonPublic|BindingFlags.Instance)) g.Host.Print(f.Name + "=" + f.GetValue(c));
				g.Host.Print("enabled=" + c.enabled);
				foreach (var pp in GameObject.FindGameObjectsWithTag("lvl_p")) foreach (var o in new[]{ GameObject.Find("Protagonist").transform.position, c.transform.position + Vector3.up*2.1f}) { RaycastHit h; bool b = Physics.Raycast(new Ray(o, pp.transform.position - o), out h, Mathf.Infinity, ~0x100); g.Host.Print(pp.name + " from " + o + ": " + (b ? h.collider.name + " at " + h.point : "none")); }
				continue; }
			g.Run(l);
		}
		File.WriteAllText("/tmp/dbg/out.txt", g.Printed());
	}
}
