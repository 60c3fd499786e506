/*
 * Source of keyword strings, MySQL type mappings and charset entries, each returned as a List.
 */
using System.Collections.Generic;

namespace PELLANIA.Common.Base.Interfaces
{
    public interface IKeyWord
    {
        List<string> GetKeyWords();
        List<IMySQLTypeMapping> GetMappings();
        List<IMySQLCharSet> GetCharSets();
    }
}
