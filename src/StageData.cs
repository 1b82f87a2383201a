/*
 * Pairs a stage number with two double values, all zero by default.
 */
using UnityEngine;

public class StageData
{
    public int stage;
    public double stage_atk;
    public double stage_hp;

    public StageData()
    {
        stage = 0;
        // The float literal 0.0f widens to the double 0.
        stage_atk = 0.0f;
        stage_hp = 0.0f;
    }

    public StageData(int stage, double atk, double hp)
    {
        this.stage = stage;
        stage_atk = atk;
        stage_hp = hp;
    }
}
