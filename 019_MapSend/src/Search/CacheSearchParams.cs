/*
 * Filter settings for a cache search, held together in one value type that is copied when passed.
 */
namespace MapSend.Search
{
    using System.Runtime.CompilerServices;

    public struct CacheSearchParams
    {
        public bool isAnyType;
        public string type;
        /// <summary>
        /// Difficulty and terrain each take a range given by a From field and a To field.
        /// </summary>
        public int difficultyFrom;
        public int difficultyTo;
        public int terrainFrom;
        public int terrainTo;
        public bool isTravelBagsConsider;
        public bool travelBags;
        public MapSend.Search.FoundStatus found;
    }
}
