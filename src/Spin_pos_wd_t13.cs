/*
 * Spin matrix type carrying an extra array of object lists, pos_wd.
 */
using UnityEngine;
using System.Collections.Generic; 

using NewInGame;

public class ext_pos_wd_t13 {
	public List<object>[] pos_wd;
}

public class Spin_pos_wd_t13 : Spin_Matrix {
	public ext_pos_wd_t13 ext;
}
