/*
 * Holds shared static game data and turns unit-type names into UNIT_TYPE values.
 */
using UnityEngine;
using System.Collections.Generic;

namespace JsonData
{
	public static class DATA
	{
        /// <summary>
        /// Shared and mutable, and empty at start; nothing here fills it, and every reader sees the
        /// same instance.
        /// </summary>
        public static Dictionary<int, int> LEVELS = new Dictionary<int, int>();		

        /// <summary>
        /// Matches exact, case-sensitive text, so "human" or null falls to default and returns
        /// UNIT_TYPE.NONE.
        /// </summary>
        public static UNIT_TYPE GetUnitTypeFromString(string unitTypeString)
        {
            switch(unitTypeString)
            {
                case "Human":  return UNIT_TYPE.HUMAN;
                case "Demon":  return UNIT_TYPE.DEMON;
                case "Nature": return UNIT_TYPE.NATURE;
                case "Rage":   return UNIT_TYPE.RAGE;
                default:       return UNIT_TYPE.NONE;
            }
        }
	}
}
