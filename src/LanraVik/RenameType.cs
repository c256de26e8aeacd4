/*
 * Lists the rename options in one enum: case styles, positions, occurrences, music tag fields and
 * combined tag layouts.
 */
namespace LanraVik
{
    public enum RenameType
    {
        /// <summary>
        /// None is the default value, zero.
        /// </summary>
        None,
        Upper,
        Lower,
        Word,
        Sentence,
        Toggle,
        Random,
        Start,
        End,
        Column,
        All,
        First,
        Second,
        Third,
        Last,
        NoOldName,
        Title,
        Artist,
        Album,
        Year,
        Track,
        Genre,
        Comment,
        OldName,
        TrTi,
        ArTi,
        ArAlTi,
        TrAlTiYe,
        TrArAlTi,
        TrArTi,
        TrTiYe
    }
}
