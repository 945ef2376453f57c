/*
 * Data shapes for a spin result that carries an extra block: integer lists for wilds and the
 * jackpot game, plus a nested wheel game result.
 */
using System.Collections.Generic;
using NewInGame;

public class Spin_ext_t15 : Spin_Matrix
{
    public ext_t15 ext;
}

public class ext_t15
{
    public List<int> y_wild;
    public List<int> jackpotgame;

    public ext_wheelInfo_t15 wheelgame;
}

public class ext_wheelInfo_t15
{
    public long money;
    public string win_type;
    public int godness_freespin_cnt;
    public List<object> godness_matrix;
    public int godness_wheel_idx;
}
