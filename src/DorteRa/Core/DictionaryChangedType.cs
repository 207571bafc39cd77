/*
 * Names four kinds of change, one per value, that callers can tell apart.
 */
namespace DorteRa.Core
{
    /// <summary>
    /// HookDictionaryの変更の種類を表します。
    /// </summary>
    public enum DictionaryChangedType
    {
        ItemAdded,
        ItemChanged,
        ItemRemoved,
        Clear
    }
}
