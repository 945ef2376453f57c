/*
 * Spin matrix data extended with an ext list of bonus reel strings.
 */
using UnityEngine;
using System.Collections.Generic;
using NewInGame;

public class ext_bonusX_t23
{
    public List <string> bonus_reel;
}

public class Spin_BonusX_t23 : Spin_Matrix
{
    public ext_bonusX_t23 ext;
}
