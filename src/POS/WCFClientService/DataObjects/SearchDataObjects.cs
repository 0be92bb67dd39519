/*
 * Defines where a match may sit within a receipt and which kind of input field a search criterion
 * uses.
 */
namespace BelriMex.POS.WCFClientService.DataObjects
{
    using System;

    public enum ReceiptPosition
    {
        NotSet,
        Beginning,
        Middle,
        End,
        Any
    }

    [Serializable]
    public enum SearchFieldType
    {
        Text,
        DateTime,
        DropDown,
        Decimal,
        MaskedEdit,
        CheckListBox,
        Integer,
        CustomerNotPresent
    }
}
