/*
 * Holds source-to-target column mappings for an ETL run, keyed by source column name. Every Add
 * overload funnels into the seven-argument Add, which requires both source and target names to be
 * unique before it stores an ETLMappingItem. Lookups and name lists read the dictionary directly.
 * The item getters return clones, so changes to returned items do not reach the stored mappings.
 * Clear empties the map so it can be refilled.
 */
using System.Collections.Generic;
using System.Linq;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class ETLMapping
    {
        /// <summary>
        /// The key is the source column name; target uniqueness is kept by the scan in Add, not by
        /// the dictionary.
        /// </summary>
        Dictionary<string, ETLMappingItem> _mappings = new Dictionary<string, ETLMappingItem>();

        public ETLMapping() { }

        /// <summary>
        /// Add a data mapping without any value to be replaced.
        /// </summary>
        /// <param name="pSourceColumnName"></param>
        /// <param name="pTargetColumnName"></param>
        /// <param name="pIsMustExists"></param>
        /// <param name="pCanTermReplace"></param>
        /// <param name="pIsGenerated"></param>
        public void Add(string pSourceColumnName, string pTargetColumnName, bool pIsMustExists, bool pCanTermReplace, bool pIsGenerated, bool pIsFromOptionValue, string pOptionName)
        {
            ETLMappingItem itemData = new ETLMappingItem
            {
                SourceColumnName = pSourceColumnName,
                TargetColumnName = pTargetColumnName,
                IsMustExists = pIsMustExists,
                CanTermReplace = pCanTermReplace,
                IsGenerated = pIsGenerated,
                IsFromOptionValue = pIsFromOptionValue,
                OptionName = pOptionName
            };
            // This is a linear scan over all items, so each Add costs time proportional to the
            // mapping count. A repeated target name throws ETLException before anything is stored.
            // The comparison is ordinal and case-sensitive, so "Name" and "name" count as
            // different targets.
            foreach (KeyValuePair<string, ETLMappingItem> tmp in _mappings)
            {
                if (tmp.Value.TargetColumnName == pTargetColumnName)
                {
                    throw new ETLException("存在多个相同的列名[{0}],系统无法进行映射.", pTargetColumnName);
                }
            }
            // Dictionary.Add throws ArgumentException for a repeated source name and
            // ArgumentNullException for a null one; the target check above has already passed by
            // then.
            _mappings.Add(pSourceColumnName, itemData);
        }

        /// <summary>
        /// Add a data mapping without any value to be replaced.
        /// </summary>
        /// <param name="pSourceColumnName"></param>
        /// <param name="pTargetColumnName"></param>
        /// <param name="pIsMustExists"></param>
        /// <param name="pCanTermReplace"></param>
        /// <param name="pIsGenerated"></param>
        public void Add(string pSourceColumnName, string pTargetColumnName, bool pIsMustExists, bool pCanTermReplace, bool pIsGenerated)
        {
            // Defaults: not from an option value, no option name.
            Add(pSourceColumnName, pTargetColumnName, pIsMustExists, pCanTermReplace, pIsGenerated, false, null);
        }

        /// <summary>
        /// Add a data mapping without any value to be replaced.
        /// </summary>
        /// <param name="pSourceColumnName"></param>
        /// <param name="pTargetColumnName"></param>
        /// <param name="pIsMustExists"></param>
        /// <param name="pCanTermReplace"></param>
        public void Add(string pSourceColumnName, string pTargetColumnName, bool pIsMustExists, bool pCanTermReplace)
        {
            // Also defaults IsGenerated to false.
            Add(pSourceColumnName, pTargetColumnName, pIsMustExists, pCanTermReplace, false, false, null);
        }

        /// <summary>
        /// Add a data mapping with default properties (CanTermReplace = true ; IsGenerated = false).
        /// </summary>
        /// <param name="pSourceColumnName"></param>
        /// <param name="pTargetColumnName"></param>
        /// <param name="pIsMustExists"></param>
        public void Add(string pSourceColumnName, string pTargetColumnName, bool pIsMustExists)
        {
            // Defaults CanTermReplace to true and the rest to false or null.
            Add(pSourceColumnName, pTargetColumnName, pIsMustExists, true, false, false, null);
        }

        /// <summary>
        /// 添加一个转换配置项
        /// </summary>
        /// <param name="pSourceColumnName">来源列名</param>
        /// <param name="pTargetColumnName">要映射到的列名</param>
        /// <param name="pIsMustExists">目标映射列是否是必须的列</param>
        /// <param name="pIsDimensions">是否要转换为维度值</param>
        /// <param name="pDimensionsType">维度的类型</param>
        public void Add(string pSourceColumnName, string pTargetColumnName, bool pIsMustExists, bool pIsDimensions, int pDimensionsType)
        {
            // Add must run first: the two following lines index the stored item, which exists only
            // after Add succeeds. If Add throws, no dimension flags are set.
            Add(pSourceColumnName, pTargetColumnName, pIsMustExists, true, false, false, null);
            // This mutates the stored instance directly, unlike the cloned items handed out by the
            // getters.
            _mappings[pSourceColumnName].IsDimensions = pIsDimensions;
            _mappings[pSourceColumnName].DimensionsType = pDimensionsType;
        }

        /// <summary>
        /// Clear all mapping item.
        /// </summary>
        public void Clear()
        {
            _mappings.Clear();
        }

        public string[] GetSourceColumnNames()
        {
            // Returns a new array, so callers may modify it without affecting the map.
            return _mappings.Keys.ToArray();
        }

        public string[] GetTargetColumnNames()
        {
            // Position i here lines up with position i of GetSourceColumnNames, since a Dictionary
            // enumerates Keys and Values in the same order.
            ETLMappingItem[] items = _mappings.Values.ToArray();

            List<string> result = new List<string>();

            foreach (ETLMappingItem tmp in items)
            {
                result.Add(tmp.TargetColumnName);
            }

            return result.ToArray();
        }

        public string[] GetMustExistsTargetColumnNames()
        {
            // Filters on IsMustExists; a mapping added with pIsMustExists false is left out.
            ETLMappingItem[] items = _mappings.Values.ToArray();

            List<string> result = new List<string>();

            foreach (ETLMappingItem tmp in items)
            {
                if (tmp.IsMustExists)
                {
                    result.Add(tmp.TargetColumnName);
                }
            }

            return result.ToArray();
        }

        public string[] GetMustExistsSourceColumnNames()
        {
            // Same filter as GetMustExistsTargetColumnNames but yields source names; with no
            // required mappings, both return empty arrays.
            ETLMappingItem[] items = _mappings.Values.ToArray();

            List<string> result = new List<string>();

            foreach (ETLMappingItem tmp in items)
            {
                if (tmp.IsMustExists)
                {
                    result.Add(tmp.SourceColumnName);
                }
            }

            return result.ToArray();
        }

        public string GetTargetColumnNameBy(string pSourceColumnName)
        {
            ETLMappingItem tmpMappingItem = null;
            // TryGetValue leaves null for an unknown name, so null means no mapping; a null
            // argument throws ArgumentNullException.
            _mappings.TryGetValue(pSourceColumnName, out tmpMappingItem);
            if (tmpMappingItem != null)
            {
                return tmpMappingItem.TargetColumnName;
            }
            return null;
        }

        /// <summary>
        /// 获取指定的转换项
        /// </summary>
        /// <returns></returns>
        public ETLMappingItem[] ToItemArray()
        {
            List<ETLMappingItem> result = new List<ETLMappingItem>();
            foreach (KeyValuePair<string, ETLMappingItem> tmp in _mappings)
            {
                // Each stored item is cloned into a new list, so neither the array nor its items
                // are shared with the map.
                result.Add((ETLMappingItem)tmp.Value.Clone());
            }
            return result.ToArray();
        }

        /// <summary>
        /// 获取指定的转换项
        /// </summary>
        /// <param name="pSourceColumnName">转换的源列</param>
        /// <returns></returns>
        public ETLMappingItem GetItemBy(string pSourceColumnName)
        {
            ETLMappingItem result = null;
            _mappings.TryGetValue(pSourceColumnName, out result);
            if (result != null)
            {
                // Returns a clone, or null when no mapping exists for the name.
                result = (ETLMappingItem)result.Clone();
            }
            return result;
        }
    }
}
