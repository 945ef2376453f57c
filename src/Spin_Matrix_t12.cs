/*
 * Spin result shapes: the theme matrix adds an ext payload of pos_nt string lists.
 */
using System.Collections.Generic;

public class Spin_reel_efffect_t12
{
	public List<int>[] symbol;
	public List<int> reel;
}

public class Spin_Matrix_t12 : NewInGame.Spin_Matrix
{
	public ext_t12 ext;
}

public class ext_t12
{
	public List<string>[] pos_nt;
} 
