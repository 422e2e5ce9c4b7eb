/*
 * Keeps an active flag and a private relaxation step for a chain of points whose first and last
 * points stay fixed. In each step, every inner point is pulled toward its neighbours and by
 * gravity, or snapped to the midpoint of its neighbours when stretched. The whole chain is reset
 * to a straight line when its total length grows too large.
 */
using System;
using UnityEngine;
using park.briretia.raceengine;

public class CLope
{
    const int LOPE_POINT_NUMS = 8;

    const float LOPE_WIDTH      = 0.15f;
    const float GRAVITY         = 0.4f;
    const float LOPE_MASS       = 0.4f;
    const float LOPE_LENGTH     = 0.2f;
    const float LOPE_ELASTICITY = 1.5f;

    bool m_bActive;

    public void SetActive(bool bActive)
    {
        m_bActive = bActive;
    }
    public bool GetActive()
    {
        return m_bActive;
    }

    /// <summary>
    /// Needs nPointNum &gt;= 2 and both arrays at least that long. Distances are squared
    /// (SqrMagnitude), not plain lengths.
    /// </summary>
    void CalcNewPos(Vector3[] pvOldPos, ref Vector3[] pvNewPos, int nPointNum)
    {
        float fOldDirValue = 0.0f;
        float fNewDirValue = 0.0f;
        Vector3 vOldDir = Vector3.zero;
        Vector3 vNewDir = Vector3.zero;
        Vector3 vGravity = new Vector3(0.0f, -1.0f, 0.0f) * GRAVITY * LOPE_MASS;
        Vector3 vResult = Vector3.zero;
        Vector3 vHorseToHand = pvOldPos[nPointNum - 1] - pvOldPos[0];
        float fNowRate = 0.0f;
        float fSumDirValue = 0.0f;

        // 一番開始一番目のポイントは動かない
        pvNewPos[0] = pvOldPos[0];

        // 最後のポイントも動かない
        pvNewPos[nPointNum - 1] = pvOldPos[nPointNum - 1];

        for (int i = 1; i < nPointNum - 1; i++)
        {
            vOldDir = pvOldPos[i - 1] - pvOldPos[i];
            fOldDirValue = Vector3.SqrMagnitude(vOldDir);
            // A zero-length neighbour gap skips Normalize; the direction is already the zero
            // vector, so it adds no pull.
            if (fOldDirValue != 0.0f)
            {
                vOldDir.Normalize();
            }

            vNewDir = pvOldPos[i + 1] - pvOldPos[i];
            fNewDirValue = Vector3.SqrMagnitude(vNewDir);
            if (fNewDirValue != 0.0f)
            {
                vNewDir.Normalize();
            }

            // 両隣との距離が長さをちゃんと維持できている。
            if (fOldDirValue + fNewDirValue < 3.4f)
            {
                // The spring term uses the squared gap times 1.2 minus LOPE_LENGTH. For example, a
                // squared gap of 0.5 gives 1.5 * (0.6 - 0.2) = 0.6 toward that neighbour. Gravity
                // adds (0, -0.16, 0), and the sum is scaled by 0.3.
                vResult = (vOldDir * LOPE_ELASTICITY * (fOldDirValue * 1.2f - LOPE_LENGTH) + 
                           vNewDir * LOPE_ELASTICITY * (fNewDirValue * 1.2f - LOPE_LENGTH) + 
                           vGravity);

                pvNewPos[i] = pvOldPos[i] + vResult * 0.3f;
            }
            // 伸びてしまったフラグ trueだったら修正
            else
            {
                pvNewPos[i] = (pvOldPos[i + 1] + pvOldPos[i - 1]) * 0.5f;
            }

            fSumDirValue += fOldDirValue;
        }

        // Adds the last segment's squared length, which the loop never adds on its own. For 8
        // points the reset threshold is 0.2 * 7 + 8 = 9.4.
        fSumDirValue += fNewDirValue;


        if (fSumDirValue > LOPE_LENGTH * (nPointNum - 1) + 8.0f)
        {
            for (int i = 1; i < nPointNum - 1; i++)
            {
                fNowRate = (float)i / (float)(nPointNum - 1);
                // Spaces the inner points evenly on the line between the fixed ends, at i/7 of the
                // way for 8 points.
                pvNewPos[i] = pvOldPos[0] + vHorseToHand * fNowRate;
            }
        }
    }



    // 初期化
    public void Init()
    {
        m_bActive = false;
    }

    public void SetColor(byte uiRed, byte uiGreen, byte uiBlue)
    {
    }

    public void UpdateLope(Vector3 vLopeHandPos, Vector3 vLopeHorsePos, bool bCalcPhysics)
    {
    }
}
