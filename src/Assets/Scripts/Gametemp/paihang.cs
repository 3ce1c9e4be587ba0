/*
 * One score-table entry as GameSave stores it: time text, money, map and actor.
 */
using UnityEngine;

public class paihang
{
	public string time;
	public int money;
	public int map;
	public int actor;
	
}
