using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One caught bug: its colour type (6 matches every type), its cell in storage, and its index in
/// UberManager.caughtSpecies.
/// </summary>
[Serializable]
public class BugSpecies
{
	public int specieType;
	public int row;
	public int column;
	public int caughtIndex;
	public bool collected;

	public BugSpecies(int specieType, int row, int column, int caughtIndex, bool collected)
	{
		this.specieType = specieType;
		this.row = row;
		this.column = column;
		this.caughtIndex = caughtIndex;
		this.collected = collected;
	}
}

/// <summary>
/// One row of storage coins.
/// </summary>
public class CoinRow
{
	public int row;
	public List<GameObject> bugCoins;

	public CoinRow(int row, List<GameObject> bugCoins)
	{
		this.row = row;
		this.bugCoins = bugCoins;
	}
}

/// <summary>
/// One storage column: its cells and the bugs in them, row by row (null for an empty cell).
/// </summary>
public class Column
{
	public int columnNo;
	public List<GameObject> bugCells;
	public List<GameObject> bugs;

	public Column(int columnNo, List<GameObject> bugCells, List<GameObject> bugs)
	{
		this.columnNo = columnNo;
		this.bugCells = bugCells;
		this.bugs = bugs;
	}
}

public class NeighbourInfo
{
	public bool isNeighbour;
	public int direction;

	public NeighbourInfo(bool isNeighbour, int direction)
	{
		this.isNeighbour = isNeighbour;
		this.direction = direction;
	}
}
