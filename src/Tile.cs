/*
 * Grid cell with integer coordinates, an occupied flag, an optional GameObject content, and F, G
 * and H integer scores that each start at 10. All are plain read-write properties, and ToString
 * prints the coordinates, for example Tile:(3,4).
 */
using UnityEngine;

public class Tile {
	private int m_X;
	private int m_Y;
	private int m_F;
	private int m_G;
	private int m_H;
	private bool m_bIsOccupied;
	private GameObject m_goContent;
	public Tile(int i_X, int i_Y){
		m_bIsOccupied = false;
		m_X = i_X;
		m_Y = i_Y;
		m_F = 10;
		m_G = 10;
		m_H = 10;
	}
	public bool IsOccupied {
		get {
			return m_bIsOccupied;
		}
		set {
			m_bIsOccupied = value;
		}
	}

	public GameObject Content {
		get {
			return m_goContent;
		}
		set {
			m_goContent = value;
		}
	}

	public int x {
		get {
			return m_X;
		}
		set {
			m_X = value;
		}
	}
	public int y {
		get {
			return m_Y;
		}
		set {
			m_Y = value;
		}
	}
	public int F {
		get {
			return m_F;
		}
		set {
			m_F = value;
		}
	}

	public int G {
		get {
			return m_G;
		}
		set {
			m_G = value;
		}
	}

	public int H {
		get {
			return m_H;
		}
		set {
			m_H = value;
		}
	}

	public override string ToString(){
		return string.Format("Tile:({0},{1})", x, y);
	}
}
