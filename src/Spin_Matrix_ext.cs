/*
 * Data holders with no behaviour: Spin_matrix_ext_t14 adds an ext field to Spin_Matrix, whose BN,
 * WS and coin members carry bonus values, a free-spin count with its matrix, and a coin amount.
 */
using System.Collections.Generic;
using UnityEngine;
using NewInGame;

using UnityEngine.SceneManagement;

public class ext_bonusgame_t14
{
    public long money;
    public int last_score;
    public int start_lives;
    public List<int> live_matrix;
    public List<int>[] effection;
}

public class ext_minigame_t14
{
    public int freespin_cnt;
    public List<int> freespin_matrix;
}

public class ext_matrix_t14
{
    public ext_bonusgame_t14 BN;
    public ext_minigame_t14 WS;
    public long coin;
}

public class Spin_matrix_ext_t14 : Spin_Matrix
{
    public ext_matrix_t14 ext;
}
