/*
 * Small static helpers for battle code: a factory for the battle simulator, array-to-list and
 * array-access wrappers, a linear membership test over the BattleConfig code arrays, and the
 * mapping from a stat slot to its BASE_ slot.
 */
using System;
using System.Collections.Generic;
using battle.common;
using battle.common.entity;
namespace battle.dependence
{
    public class BattleUtil
    {
        /// <summary>
        /// Returns a new PVPMode on each call, typed as DefaultMode.
        /// </summary>
        public static DefaultMode getBattleSimulate()
        {
            return new PVPMode();
        }

        private static HeroBattleEntity getHeroBattleEntity(bool isPvp)
        {
            HeroBattleEntity hbe = new HeroBattleEntity();
            return hbe;
        }

        public static IList<int?> arrayToListInt(int?[] aInt)
        {
            IList<int?> lst = new List<int?>();
            for (int i = 0; i < aInt.Length; i++)
            {
                lst.Add(aInt[i]);
            }
            return lst;
        }

        public static int getSize(int[] aInt)
        {
            return aInt.Length;
        }

        public static int getIndex(int[] aInt, int index)
        {
            return aInt[index];
        }

        public static int Abs(int? value)
        {
            // A null value throws InvalidOperationException from the cast, and int.MinValue throws
            // OverflowException from Math.Abs.
            return System.Math.Abs((int)value);
        }

        /// <summary>
        /// Linear scan that stops at the first match; an empty array returns false.
        /// </summary>
        public static bool containIntValue(int[] aValue, int value)
        {
            for (int i = 0; i < aValue.Length; i++)
            {
                if (aValue[i] == value)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Only the six listed stats are remapped, so DEF (1) becomes BASE_DEF (10); HP, ANGER,
        /// ANGER_RATE and any other value come back unchanged.
        /// </summary>
        public static int getBuffIndex(int inputIndex, int outputIndex)
        {
            switch (inputIndex)
            {
                case BattleConfig.ATTACK:
                    return BattleConfig.BASE_ATTACK;
                case BattleConfig.DEF:
                    return BattleConfig.BASE_DEF;
                case BattleConfig.NETRANH:
                    return BattleConfig.BASE_NETRANH;
                case BattleConfig.CHINHXAC:
                    return BattleConfig.BASE_CHINHXAC;
                case BattleConfig.BAOKICH:
                    return BattleConfig.BASE_BAOKICH;
                case BattleConfig.PHONGBAO:
                    return BattleConfig.BASE_PHONGBAO;
                default:
                    return inputIndex;
            }
        }

        public static void debug(string msg)
        {
        }
    }
}
