using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Contexts;
using BelriMex.SmartCamHvr.Client.Data;
using System.Xml.Serialization;
using BelriMex.SmartCamHvr.Client;
using log4net;



namespace BelriMex.SmartCamHvr.Client.Data
{
    /// <summary>
    /// One row of a point-of-sale transaction, carrying both header fields and item fields. The
    /// Display properties join a code and its description for showing in grids.
    /// </summary>
    [Serializable()]
    public class POS_Transaction
    {
        public long TransactionID
        {
            get;
            set;
        }

        public long TransactionItemID
        {
            get;
            set;
        }

        public int ReceiptNumber
        {
            get;
            set;
        }

        public DateTime TransactionDate
        {
            get;
            set;
        }

        public String MajorDepartmentCode
        {
            get;
            set;
        }

        public String MajorDepartmentDisplay
        {
            get
            {
                // Nothing is skipped when a part is missing. A null code with description "Dairy"
                // gives " Dairy", and code "12" with a null description gives "12 ".
                return String.Format("{0} {1}", MajorDepartmentCode, MajorDepartmentDescription);
            }
        }

        public String MajorDepartmentDescription
        {
            get;
            set;
        }

        public String MinorDepartmentCode
        {
            get;
            set;
        }

        public String MinorDepartmentDisplay
        {
            get
            {
                // Built the same way as MajorDepartmentDisplay, so it never drops a code already
                // found in the description. Code "3" with description "3 Snacks" gives "3 3
                // Snacks".
                return String.Format("{0} {1}", MinorDepartmentCode, MinorDepartmentDescription);
            }
        }

        public String MinorDepartmentDescription
        {
            get;
            set;
        }

        public String SalesTypeCode
        {
            get;
            set;
        }

        public String SalesTypeDisplay
        {
            get
            {
                // Uses GetDisplayString, so a description that already starts with the code is
                // shown once. A null SalesTypeDescription shows the code alone.
                return GetDisplayString(SalesTypeCode, SalesTypeDescription);
            }
        }

        public String SalesTypeDescription
        {
            get;
            set;
        }

        public Boolean SalesTypeIsException
        {
            get;
            set;
        }

        public String TransactionTypeCode
        {
            get;
            set;
        }

        public String TransactionTypeDisplay
        {
            get
            {
                // GetDisplayString shows the code alone when TransactionTypeDescription is null.
                return GetDisplayString(TransactionTypeCode, TransactionTypeDescription);
            }
        }

        public String TransactionTypeDescription
        {
            get;
            set;
        }
        
        public String TransactionTaxDisplay
        {
            get 
            {
                // Reads TransactionTaxCode and TransactionTaxDescription, which are declared
                // further down. GetDisplayString shows the code alone when the description is null.
                return GetDisplayString(TransactionTaxCode, TransactionTaxDescription);
            }
        }

        public String TenderTypeCode
        {
            get;
            set;
        }

        public String TenderTypeDisplay
        {
            get
            {
                // Code "CA" with description "CA Cash" gives "CA Cash", and with description
                // "Cash" gives "CA Cash".
                return GetDisplayString(TenderTypeCode, TenderTypeDescription);
            }
        }


        public String TenderTypeDescription
        {
            get;
            set;
        }

        public String TenderAccountNumber
        {
            get;
            set;
        }

        public Decimal TenderPrepay
        {
            get;
            set;
        }

        public decimal TenderTenderedAmount
        {
            get;
            set;
        }

        public decimal TenderChange
        {
            get;
            set;
        }

        public decimal TenderTaxRate
        {
            get;
            set;
        }

        public decimal TenderTaxTotal
        {
            get;
            set;
        }



        public int AwardsThisTransaction
        {
            get;
            set;
        }

        public int CashierID
        {
            get;
            set;
        }

        public int CashierNumber
        {
            get;
            set;
        }

        public String CashierFirstName
        {
            get;
            set;
        }

        public String CashierLastName
        {
            get;
            set;
        }

        public String CashierDisplayName
        {
            get
            {
                // With both names null or empty, the cashier number is shown instead, for example
                // "17".
                if (String.IsNullOrEmpty(CashierLastName) && String.IsNullOrEmpty(CashierFirstName))
                {
                    return CashierNumber.ToString();
                }

                // Shows the first letter of the last name, then the full first name: Last "Smith",
                // First "Ann" gives "S, Ann". A null or empty last name shows the first name alone.
                if (String.IsNullOrEmpty(CashierLastName))
                {
                    return CashierFirstName;
                }
                return String.Format("{0}, {1}", CashierLastName.Substring(0,1), CashierFirstName);
            }
        }

        public int ItemQuantity
        {
            get;
            set;
        }

        public String ItemUPCNumber
        {
            get;
            set;
        }

        public String ItemDescription
        {
            get;
            set;
        }

        public decimal ItemPrice
        {
            get;
            set;
        }

        public Decimal ItemExtendedPrice
        {
            get;
            set;
        }

        public int ItemTaxCode
        {
            get;
            set;
        }

        public String ItemTaxDisplay
        {
            get
            {
                // The int tax code becomes text first. Code 2 with description "2 - State" gives
                // "2 - State".
                return GetDisplayString(ItemTaxCode.ToString(), ItemTaxDescription);
            }
        }

        public String ItemTaxDescription
        {
            get;
            set;
        }

        public Decimal ItemTaxPercentage
        {
            get;
            set;
        }

        public Decimal ItemTaxTotal
        {
            get;
            set;
        }

        public DateTime ItemBirthdate
        {
            get;
            set;
        }

        public String ItemDisplayBirthdate
        {
            get
            {
                // DateTime.MinValue and any year before 1900 count as "no birthdate" and show as
                // an empty string. This covers an unset value as well as placeholder dates.
                if (ItemBirthdate == DateTime.MinValue || ItemBirthdate.Year < 1900)
                {
                    return "";
                }
                else
                {
                    // A custom pattern without zero padding: 5 March 1990 gives "3/5/1990". The
                    // separator "/" in a custom format string is replaced by the current culture's
                    // date separator.
                    return ItemBirthdate.ToString("M/d/yyyy");
                }
            }
        }

        public Decimal TransactionSubtotal
        {
            get;
            set;
        }

        public Decimal TransactionTotal
        {
            get;
            set;
        }

        public Boolean FuelInvolved
        {
            get;
            set;
        }

        public int FuelDispenserID
        {
            get;
            set;
        }

        public String TransactionTaxCode
        {
            get;
            set;
        }

        public String TransactionTaxDescription
        {
            get;
            set;
        }

        public Decimal TransactionTaxPercentage
        {
            get;
            set;
        }

        public int TerminalID
        {
            get;
            set;
        }

        public String TerminalNumber
        {
            get;
            set;
        }


        public String CustomerCardNumber
        {
            get;
            set;
        }

        public String CustomerFirstName
        {
            get;
            set;
        }

        public String CustomerLastName
        {
            get;
            set;
        }

        public String CustomerPhoneNumber
        {
            get;
            set;
        }

        public String CustomerAwardsTotal
        {
            get;
            set;
        }

        public string DiscountType
        {
            get;
            set;
        }

        public decimal DiscountAmount
        {
            get;
            set;
        }

        public string DiscountCashierId
        {
            get;
            set;
        }

        public string DiscountCode
        {
            get;
            set;
        }

        public string DiscountMixmatch_Flag
        {
            get;
            set;
        }

        /// <summary>
        /// Child rows of the same type. Nothing here fills it, so it stays null until a caller sets
        /// it.
        /// </summary>
        public List<POS_Transaction> Details
        {
            get;
            set;
        }

        private String GetDisplayString(string code, string description)
        {
            // Avoids repeating the code when the description already carries it. A null code makes
            // StartsWith throw, and a null description is formatted after the code. An empty code
            // always matches, so only the description is returned.
            if (description == code || (description != null && description.StartsWith(code)))
            {
                return description;
            }
            return String.Format("{0} {1}", code, description);
        }
    }


    /// <summary>
    /// Header-level summary of one transaction: receipt, date, total, cashier, type and terminal,
    /// without item details.
    /// </summary>
    [Serializable()]
    public class POS_Header
    {
        public int ReceiptNumber
        {
            get;
            set;
        }

        public long TransactionID
        {
            get;
            set;
        }

        public DateTime TransactionDate
        {
            get;
            set;
        }

        public Decimal TransactionTotal
        {
            get;
            set;
        }

        public int CashierID
        {
            get;
            set;
        }

        public String CashierFirstName
        {
            get;
            set;
        }

        public String CashierLastName
        {
            get;
            set;
        }

        public String TransactionTypeCode
        {
            get;
            set;
        }

        public String TransactionTypeDescription
        {
            get;
            set;
        }

        public int TerminalID
        {
            get;
            set;
        }

        public String TerminalNumber
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Unparsed transaction text together with its date and its parsed date. The first two property
    /// names are lower-camel-case, and serializers that use property names will see them that way.
    /// </summary>
    [Serializable()]
    public class POS_Transaction_Raw
    {
        public long transactionID
        {
            get;
            set;
        }

        public int receiptNumber
        {
            get;
            set;
        }

        public String TransactionData
        {
            get;
            set;
        }

        public DateTime TransactionDate
        {
            get;
            set;
        }

        public DateTime TransactionParsedDate
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Search criteria. Each numeric or text field has its own "do not search" marker, given in its
    /// comment. The list filters start null.
    /// </summary>
    [Serializable()]
    public class POS_TransactionSearch
    {
        public POS_TransactionSearch()
        {
            //Initializes search transaction subtotal id to -1 which is NOT EQUAL to in a SQL query
            this.TransactionSubtotalID = -1;
            // The amount selectors start at -1 so that a new search object filters on none of
            // them. The constructor sets nothing else, so the Decimal amounts start at 0 and not
            // at a MinValue marker, and ItemBirthdateID and CustomerRewardsTotalID start at 0.
            this.TenderTenderedAmountID = -1;
            this.TenderTaxTotalID = -1;
            this.TenderChangeID = -1;
            this.ItemPriceID = -1;
            this.DiscountAmountID = -1;
        }

        /// <summary>
        /// A default of 0 here is indistinguishable from "not set".
        /// </summary>
        public long TransactionID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets if search is simple search(false)(using Posdata.vw_POS_Transaction_Headers)
        /// or advanced search(true) (using Posdata.vw_POS_Transaction_Header_Search)
        /// </summary>
        public bool IsAdvancedSearch
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets if htye should do pattern search. If false they will do regular search (Slower). If true they will do a pattern search(faster).
        /// </summary>
        public bool IsPatternSearch
        {
            get;
            set;
        }

        /// <summary>
        /// Both dates start at DateTime.MinValue unless a caller sets them.
        /// </summary>
        public DateTime StartDate
        {
            get;
            set;
        }

        public DateTime EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// A string containing the TransactinonTypeCode. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view
        /// </summary>
        public string TransactionTypeCode
        {
            get;
            set;
        }

        /// <summary>
        /// Lists a string containing the Selected list of TransactionTypeId items to search for.
        /// </summary>
        public List<int> TransactionTypeID_List
        {
            get;
            set;
        }

        /// <summary>
        /// A string containing the SalesTypeCode. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view
        /// </summary>
        public string SalesTypeCode
        {
            get;
            set;
        }

        /// <summary>
        /// Lists a string containing the Selected list of SalesTypeId items to search for.
        /// </summary>
        public List<int> SalesTypeID_List
        {
            get;
            set;
        }

        /// <summary>
        /// A Decimal containing the transaction subtotal to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of Math.MinValue will not search for this
        /// </summary>
        public Decimal TransactionSubtotal
        {
            get;
            set;
        }

        /// <summary>
        /// A String containing the Tender type code. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view.
        /// </summary>
        public string TenderTypeCode
        {
            get;
            set;
        }

        /// <summary>
        /// Lists a string containing the Selected list of TenderTypeId items to search for.
        /// </summary>
        public List<int> TenderTypeID_List
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal containing tendered amount to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of Math.MinValue will not search for this.
        /// </summary>
        public Decimal TenderTenderedAmount
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal containing change amount to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of Math.MinValue will not search for this.
        /// </summary>
        public Decimal TenderChange
        {
            get;
            set;
        }

        /// <summary>
        /// A string containing the Transaction tax code. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view.
        /// </summary>
        public string TransactionTaxCode
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal containing tender tax rate perentage to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of Math.MinValue will not search for this
        /// </summary>
        public Decimal TenderTaxRate
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal containing tender tax total to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of Math.MinValue will not search for this
        /// </summary>
        public Decimal TenderTaxTotal
        {
            get;
            set;
        }

        public int TerminalID
        {
            get;
            set;
        }

        /// <summary>
        /// Filters a List of Integers containg the list of terminalID being searched for
        /// </summary>
        public List<int> TerminalID_List
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the item UPC number to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string ItemUPCNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Contains the major dept code to search for
        /// </summary>
        public string MajorDepartmentCode
        {
            get;
            set;
        }

        /// <summary>
        /// Contains the major dept code ID to search for
        /// </summary>
        public int MajorDepartmentCodeID
        {
            get;
            set;
        }

        /// <summary>
        /// Contains the minor dept code to search for
        /// </summary>
        public string MinorDepartmentCode
        {
            get;
            set;
        }

        /// <summary>
        /// Contains the minor dept code ID to search for
        /// </summary>
        public int MinorDepartmentCodeID
        {
            get;
            set;
        }

        public int CashierID
        {
            get;
            set;
        }

        /// <summary>
        /// Filters a List of Integers containg the list of cashierIDs being searched for
        /// </summary>
        public List<int> CashierID_List
        {
            get;
            set;
        }

        /// <summary>
        /// Int containing the item quantity to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of 0 will not search for this
        /// </summary>
        public int ItemQuantity
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal containing the item price to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of Math.MinValue will not search for this
        /// </summary>
        public Decimal ItemPrice
        {
            get;
            set;
        }

        public int FuelDispenserID
        {
            get;
            set;
        }

        /// <summary>
        /// Filters a List of Integers containg the list of FuelDispenserIDs being searched for
        /// </summary>
        public List<int> FuelDispenserID_List
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the customer card number to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string CustomerCardNumber
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the customer awards total to search for. This performs an ">=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string CustomerAwardsTotal
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal containing the count rewards total to search for. This performs an ">=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of Math.MaxValue will not search for this
        /// </summary>
        public Decimal CustomerRewardsTotal
        {
            get;
            set;
        }

        /// <summary>
        /// Int containing customer rewards total type to search for. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of -1 will not search for this
        /// </summary>
        public int CustomerRewardsTotalID
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the customer first name to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string CustomerFirstName
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the customer last name to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string CustomerLastName
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the customer phone number to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string CustomerPhoneNumber
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the discount type to search for. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string DiscountType
        {
            get;
            set;
        }
        /// <summary>
        /// Lists a string containing the Selected list of Discount Types to search for.
        /// </summary>
        public List<string> DiscountType_List
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal containing discount amount to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of -1 will not search for this
        /// </summary>
        public int DiscountAmountID
        {
            get;
            set;
        }

        /// <summary>
        /// Decimal containing discount amount to search for. This performs an ">" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of Math.MinValue will not search for this
        /// </summary>
        public Decimal DiscountAmount
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the discount cashier Id to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string DiscountCashierId
        {
            get;
            set;
        }

        /// <summary>
        /// Int value of discount cashier ID to search for. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of 0 will not search for this
        /// </summary>
        public int OverrideCashierID
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the discount code to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string DiscountCode
        {
            get;
            set;
        }
        /// <summary>
        /// Lists a string containing the Selected list of Discount codes to search for.
        /// </summary>
        public List<string> DiscountCode_List
        {
            get;
            set;
        }

        /// <summary>
        /// String containing the mixmatch flag to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string DiscountMixmatch_Flag
        {
            get;
            set;
        }

        public int ReceiptNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Goes together with ItemBirthdateID, which starts at 0 and not at -1 like the other ID
        /// selectors.
        /// </summary>
        public DateTime ItemBirthdate
        {
            get;
            set;
        }

        /// <summary>
        /// Not set by the constructor, so it starts at 0.
        /// </summary>
        public int ItemBirthdateID
        {
            get;
            set;
        }

        /// <summary>
        /// String containing item description to search for. This performs an "LIKE" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of null or empty string will not search for this
        /// </summary>
        public string ItemDescriptionText
        {
            get;
            set;
        }

        /// <summary>
        /// Lists a string containing the Selected list of Item Descriptions to search for.
        /// </summary>
        public List<string> ItemDescriptionText_List
        {
            get;
            set;
        }

        /// <summary>
        /// String containing Free Text to search for. This performs an "LIKE" search
        /// on the stored POSData_RAW data
        /// </summary>
        public string FreeFormText
        {
            get;
            set;
        }
        /// <summary>
        /// Int containing ID of transaction tender tender tendered ype to search for. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of -1 will not search for this.
        /// </summary>
        public int TenderTenderedAmountID { get; set; }
        /// <summary>
        /// Int containing change amount to search for. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of -1 will not search for this.
        /// </summary>
        public int TenderChangeID { get; set; }
        /// <summary>
        /// Int containing trans subtotal id amount to search for. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of -1 will not search for this.
        /// </summary>
        public int TransactionSubtotalID { get; set; }

        /// <summary>
        /// Int containing transaction tax amount id to search for. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of -1 will not search for this.
        /// </summary>
        public int TenderTaxTotalID { get; set; }

        /// <summary>
        /// Int containing item price type to search for. This performs an "=" search if also using 
        /// advanced search on the vw_POS_Transaction_HEader_Search view. A value of -1 will not search for this.
        /// </summary>
        public int ItemPriceID { get; set; }
    
    }

    /// <summary>
    /// One configuration entry, addressed by a ParentKey and SubKey pair, with a Visible flag.
    /// </summary>
    [Serializable()]
    public class POS_ConfigParms
    {
        public int ID
        {
            get;
            set;
        }

        public string ParentKey
        {
            get;
            set;
        }

        public string SubKey
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }
    }

    internal static class myUtil
    {
        
        #region ********************  myUtil *******************************

        /// <summary>
        /// True only for a non-empty string that parses as a Guid and matches Guid.ToString() apart
        /// from case. That output is the hyphenated 36-character form with no braces, so "{...}" or
        /// a form without hyphens fails. Unlike SiteInfo.GUIDOK there is no trimming, so
        /// surrounding spaces fail.
        /// </summary>
        internal static bool GuidISOK(string guidToTest)
        {
            bool ret = true;

            try
            {

                // A null string throws here, and the catch returns false.
                if (guidToTest.Length > 0)
                {
                    // Any parse failure lands in the catch and gives false.
                    System.Guid newguid = new Guid(guidToTest);
                    string t1 = newguid.ToString();
                    // Guid.ToString() always emits lowercase hex, so both sides are uppercased to
                    // allow input in either case.
                    if (t1.ToUpper() != guidToTest.ToUpper())
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        #endregion
    }

}
