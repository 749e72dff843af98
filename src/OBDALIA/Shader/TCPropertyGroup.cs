/*
 * Each group maps a material's enabled shader keywords to the names of its sub-properties, and
 * returns null when none apply. The toggle group gates one fixed list behind a single keyword.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OBDALIA.Shader
{

    public abstract class TCPropertyGroup
    {
        public string MainName = string.Empty;

        public abstract string[] GetEnabledSubNames(Material material);
    }

    public class TCTogglePropertyGroup : TCPropertyGroup
    {
        public string MainKeyword;
        public string[] SubNames;

        public override string[] GetEnabledSubNames(Material material)
        {
            if (!material.IsKeywordEnabled(MainKeyword))
                return null;
            return SubNames;
        }
    }
    public class TCKeywordPropertyGroup : TCPropertyGroup
    {
        public Dictionary<string, string[]> SubNames;

        /// <summary>
        /// If several keys are enabled, the first one met while enumerating the dictionary wins.
        /// </summary>
        public override string[] GetEnabledSubNames(Material material)
        {
            if (SubNames == null)
                return null;
            foreach (var pair in SubNames)
            {
                if (material.IsKeywordEnabled(pair.Key))
                    return pair.Value;
            }
            return null;
        }
    }
}
