/*
 * Builds and resolves reel symbols on the client for a layout whose reels form groups of three.
 * Each group shares one result matrix: the column is the reel index modulo three, and the group
 * picks a five-row block. InitSymbols fills each reel with a random strip. GetResultSymbolSprite
 * and GetResultSymbol turn a matrix entry into a sprite from symbolPool or symbolPool_WX.
 */
using UnityEngine;
using System.Collections.Generic;
using NewInGame;
using DG.Tweening;

#region SlotManager_t[0]
public class SlotManager_t26 : SlotManager
{
	public override void InitSymbols()
	{
		//클라에서 계산하는 case..

		string symbol = "W1,W10,M1,M2,F5,F6,F7,F8";
		// Each formation is a seven-slot strip. The {n} holes get distinct drawn symbols and the
		// rest stay SP. For example, formation 0 on reel 4 drawing F5 and then M1 yields
		// SP,F5,SP,M11,SP,SP,SP.
		string[] formation = new string[] { "SP,{0},SP,{1},SP,SP,SP", "{0},SP,{1},SP,{2},SP,SP" };

		string[] symbol_split = symbol.Split(',');
		List<string> symbol_tmp_info = new List<string>();

		string return_set_Symbol_full = string.Empty;
		string return_set_Symbol = string.Empty;

		int random;
		int form_set;

		for (int x = 0; x < reels.Length; x++)
		{
			return_set_Symbol_full = string.Empty;
			return_set_Symbol = string.Empty;
			// The draw list is refilled for each reel, so symbols are unique within a reel but can
			// repeat across reels.
			symbol_tmp_info.Clear();

			for (int xx = 0; xx < symbol_split.Length; xx++)
				symbol_tmp_info.Add(symbol_split[xx]);

			form_set = Random.Range(0, formation.Length);


			switch (form_set)
			{
				case 0:
					for (int y = 0; y < 2; y++)
					{
						random = Random.Range(0, symbol_tmp_info.Count);
						// M1 gets the reel's group number appended, which matches the keys the
						// result lookups build.
						if (symbol_tmp_info[random].Equals("M1"))
							return_set_Symbol += symbol_tmp_info[random] + (x / 3).ToString();
						else
							return_set_Symbol += symbol_tmp_info[random];
						if (y != 1)
							return_set_Symbol += ",";

						symbol_tmp_info.RemoveAt(random);
					}

					string[] symbol_result = return_set_Symbol.Split(',');
					return_set_Symbol_full = string.Format(formation[form_set], symbol_result[0], symbol_result[1]);
					break;

				case 1:
					for (int y = 0; y < 3; y++)
					{
						random = Random.Range(0, symbol_tmp_info.Count);
						if (symbol_tmp_info[random].Equals("M1"))
							return_set_Symbol += symbol_tmp_info[random] + (x / 3).ToString();
						else
							return_set_Symbol += symbol_tmp_info[random];
						if (y != 2)
							return_set_Symbol += ",";

						symbol_tmp_info.RemoveAt(random);
					}

					string[] symbol_result2 = return_set_Symbol.Split(',');
					return_set_Symbol_full = string.Format(formation[form_set], symbol_result2[0], symbol_result2[1], symbol_result2[2]);
					break;
			}

			reels[x].Init(this, x, return_set_Symbol_full);
		}
	}

	public override Sprite GetResultSymbolSprite(int _x, int _y)
	{
		int x = _x % 3;

		if (_y < 0 || _y >= actCommon.GetMatrix().Length || x < 0 || x >= actCommon.GetMatrix()[_y].Count)
			return GetRandomSymbol();

		int i = reelSetSize.y * _x + _y;

		// Each group of three reels reads its own five matrix rows, as in GetResultSymbol.
		string key = actCommon.GetMatrix()[_y + (_x / 3) * 5][x];
		if (key.Equals("M1"))
			key += (_x / 3);		//M31 처럼 모두 표시 체크.

		bool isSetted = false;

		// The lookup tries symbolPool first, then symbolPool_WX. An unknown key or an out-of-range
		// position gives a random sprite.
		for (int j = 0; j < symbolPool.Length; j++)
		{
			if (key == symbolPool[j].key)
			{
				return symbolPool[j].sprite_normal;
			}
		}

		if (!isSetted)
		{
			for (int j = 0; j < symbolPool_WX.Length; j++)
			{
				if (key == symbolPool_WX[j].key)
				{
					return symbolPool_WX[j].sprite_normal;
				}
			}
		}

		if (!isSetted)
			return GetRandomSymbol();

		return GetRandomSymbol();
	}

	public override void GetResultSymbol(int _x, int _y)
	{
		int x = _x % 3;

		if (_y < 0 || _y >= actCommon.GetMatrix().Length || x < 0 || x >= actCommon.GetMatrix()[_y].Count)
			return;

		int i = reelSetSize.y * _x + _y;

		// For example, _x 4 and _y 2 read matrix row 7, column 1. The result is written at
		// resultSymbols index reelSetSize.y * 4 + 2, computed before this shift.
		_y += ((_x / 3) * 5);

		string key = actCommon.GetMatrix()[_y][x];
		if (key.Equals("M1"))
			key += (_x / 3);		//M31 처럼 모두 표시 체크.

		bool isSetted = false;

		for (int j = 0; j < symbolPool.Length; j++)
		{
			if (key == symbolPool[j].key)
			{
				resultSymbols[i].sprite = symbolPool[j].sprite_normal;

				isSetted = true;
				break;
			}
		}

		if (!isSetted)
		{
			for (int j = 0; j < symbolPool_WX.Length; j++)
			{
				if (key == symbolPool_WX[j].key)
				{
					resultSymbols[i].sprite = symbolPool_WX[j].sprite_normal;

					isSetted = true;
					break;
				}
			}
		}

		// When neither pool has the key, the result slot gets a random sprite instead.
		if (!isSetted)
		{
			resultSymbols[i].sprite = GetRandomSymbol();
		}
	}
}
#endregion
