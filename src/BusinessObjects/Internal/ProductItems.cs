namespace BelriMex.BusinessObjects.Internal
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;
	using BelriMex.API;
	using BelriMex.API.Interfaces.BusinessObjects.Enums;
	using BelriMex.Utility;

	/// <summary>
	/// The ProductItems
	///</summary> 
	[XmlRoot("PRODUCTITEMS")] 
	#region DataContract Attributes
	[System.Runtime.Serialization.DataContractAttribute()]
	#endregion DataContract Attributes
	public class ProductItems : BelriMexXMLBase
	{
		#region declarations
		/// <summary>
		/// This is an untyped ArrayList; the loops cast each element to ProductItem, so adding any
		/// other type makes them throw.
		/// </summary>
		private ArrayList _productItems = null;
		#endregion declarations

		#region constructors
		///<summary>
		///default constructor
		///</summary>
		public ProductItems() : base()
		{
			_productItems = new ArrayList();
		}

		/// <summary>
		/// Every item is added through ProductItemAdd, so the copy holds new ProductItem objects
		/// together with their substitute items.
		/// </summary>
		public ProductItems(ProductItems copyMe)
		{
			_productItems = new ArrayList();
			foreach (ProductItem item in copyMe.ItemArray)
			{
				this.ProductItemAdd(item);
			}
		}
		/// <summary>
		/// When only shipping items are wanted, items that are not shipped are dropped and the ones
		/// kept lose their substitute items; otherwise every item is copied with its substitutes.
		/// </summary>
		public ProductItems(ProductItems copyMe, bool onlyShippingItems)
		{
			_productItems = new ArrayList();
			foreach (ProductItem item in copyMe.ItemArray)
			{
				if (onlyShippingItems)
				{
					if (item.IsIncludedInShippedProduct)
						ProductItemAdd(item, false);
				}
				else
					ProductItemAdd(item, true);
			}
		}

		#endregion constructors

		#region public methods
		/// <summary>
		/// add a product item to array list
		/// </summary>
		/// <param name="addMe">product item to be added</param>
		public void ProductItemAdd(ProductItem addMe)
		{
			ProductItemAdd(addMe, true);
		}


		/// <summary>
		/// add a product item to array list
		/// </summary>
		/// <param name="addMe">product item to be added</param>
		/// <param name="includeSubstituteItems">if true include substitute item else don't</param>
		public void ProductItemAdd(ProductItem addMe, bool includeSubstituteItems)
		{
			if (_productItems == null)
				_productItems = new ArrayList();
			// A copy of the item is stored, so changes the caller makes to addMe afterwards have
			// no effect here.
			_productItems.Add(new ProductItem(addMe, includeSubstituteItems));
		}


		/// <summary>
		/// Used to add a substitute product item to product item.
		/// </summary>
		/// <param name="substituteItem">item to be added to tree</param>
		/// <param name="forProductItemID">ProductItem to add the substitute item</param>
		public void SubstituteProductItemAdd(ProductItem substituteItem, int forProductItemID)
		{
			if (_productItems == null)
				_productItems = new ArrayList();
			foreach (ProductItem pitem in _productItems)
			{
				// Only the first item with a matching ProductItemID gets the substitute; if none
				// matches, the substitute is silently dropped.
				if (pitem.ProductItemID == forProductItemID)
				{
					pitem.SubstituteAddItem(substituteItem);
					break;
				}
			}
		}


		/// <summary>
		/// clears all the substitute items
		/// </summary>
		public void SubstituteProductItemClearAll()
		{
			if (_productItems == null)
				_productItems = new ArrayList();
			foreach (ProductItem pitem in _productItems)
			{
				pitem.SubstituteItemsClearAll();
			}
		}


		/// <summary>
		/// Delete all the items in the array
		/// </summary>
		public void ProductItemClearAll()
		{
			_productItems = new ArrayList();
		}


		/// <summary>
		/// Get Product Items of specific productType
		/// </summary>
		/// <param name="iType">itemType</param>
		/// <returns>list of ProductItems of the itemType</returns>
		public List<ProductItem> GetProductItemsOfType(ItemType iType)
		{
			List<ProductItem> retValue = new List<ProductItem>();
			if (_productItems != null && _productItems.Count > 0)
			{
				foreach (ProductItem pItem in _productItems)
				{
					// This overload matches with IsSameItemType, while the enum overload below
					// compares itemType directly.
					if (pItem.itemType.IsSameItemType(iType))
					{
						retValue.Add(pItem);
					}
				}
			}
			return retValue;
		}


		/// <summary>
		/// Get Product Items of specific productType
		/// </summary>
		/// <param name="itemtype">ItemType enum</param>
		/// <returns>list of ProductItems of the itemType</returns>
		public List<ProductItem> GetProductItemsOfType(ItemTypeEnum itemtype)
		{
			List<ProductItem> retValue = new List<ProductItem>();
			if (_productItems != null && _productItems.Count > 0)
			{
				foreach (ProductItem pItem in _productItems)
				{
					if (pItem.itemType.itemType == itemtype)
					{
						retValue.Add(pItem);
					}
				}
			}
			return retValue;
		}


		/// <summary>
		/// Get product items based on IsVerifyAutoRequired
		/// </summary>
		/// <param name="autoVerificationRequired">true autoVerificationRequired otherwise false</param>
		/// <returns>list of ProductItems</returns>
		public List<ProductItem> GetProductItemsByVerification(bool autoVerificationRequired)
		{
			List<ProductItem> pItems = new List<ProductItem>();
			if (_productItems != null && _productItems.Count > 0)
			{
				foreach (ProductItem pItem in _productItems)
				{
					// Items whose item type is not set are left out whichever flag is passed.
					if (pItem.itemType.IsItemSet)
					{
						if (pItem.itemType.IsVerifyAutoRequired == autoVerificationRequired)
						{
							pItems.Add(pItem);
						}
					}
				}
			}
			return pItems;
		}


		/// <summary>
		/// Return all level zero or first level product items
		/// </summary>
		/// <returns>list of all first level product items</returns>
		public List<ProductItem> GetAllTopLevelItems()
		{
			if (_productItems == null)
				_productItems = new ArrayList();
			List<ProductItem> pItems = new List<ProductItem>();
			foreach (ProductItem item in _productItems)
			{
				// A child item stands in for its parent: the parent is added once, by ItemID, and
				// the child itself is never returned.
				if (item.HasParentItem)
				{
					if (pItems.Exists(delegate(ProductItem p) { return (p.ItemID == item.ParentItemID); }) == false)
					{
						// unfound load parent item
						foreach (ProductItem pi in _productItems)
						{
							// A child whose parent is not in the list adds nothing; the order of
							// the result follows the first time each parent or top item is
							// reached.
							if (pi.ItemID == item.ParentItemID)
							{
								pItems.Add(pi);
								break;
							}
						}
					}
				}
				else if (pItems.Exists(delegate(ProductItem p) { return object.ReferenceEquals(p, item); }) == false)
					pItems.Add(item);
			}
			return pItems;
		}


		/// <summary>
		/// Return all the child items associated with the ProductItem of the itemID
		/// </summary>
		/// <param name="itemID">Parent Item ID</param>
		/// <returns>Return all the child items associated with the ProductItem of the itemID</returns>
		public List<ProductItem> GetAllChildItems(int itemID)
		{
			if (_productItems == null)
				_productItems = new ArrayList();
			List<ProductItem> pItems = new List<ProductItem>();
			foreach (ProductItem item in _productItems)
			{
				if (item.ParentItemID == itemID)
				{
					pItems.Add(item);
				}
			}
			return pItems;
		}
		#endregion public methods


		#region public properties
		///<summary>
		/// gets the array 
		///</summary>
		[XmlElement("PITM")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public ProductItem[] ItemArray
		{ 
			get 
			{ 
				if (_productItems == null)
					_productItems = new ArrayList();
				// The array is new, but it holds the stored item objects themselves, so changes to
				// them reach this collection.
				ProductItem[] pia = new ProductItem[_productItems.Count];
				_productItems.CopyTo(pia);
				return pia;
			}
			set
			{
				// A null assignment keeps the current items instead of clearing them.
				if (value == null)
					return;
				if (_productItems == null)
					_productItems = new ArrayList();
				_productItems.Clear();
				foreach (ProductItem pItem in value)
				{
					// Each assigned item is copied with its substitute items.
					ProductItem wItem = new ProductItem(pItem);
					_productItems.Add(wItem);
				}
			}
		}
		#endregion public properties


		#region internal XML methods
		///<summary>
		/// builds the internalized string of XML string formatted values
		///</summary>
		[XmlIgnore]
		public override string XMLStringInternal
		{
			get
			{
				string returnValue = base.XMLStringInternal;
				// return the tags that are defined in the subclass when using this base class
				if ( _productItems != null && _productItems.Count > 0)
				{
					foreach (ProductItem prd in _productItems)
					{
						// Each item is wrapped in a PITM element to match the XmlElement name on
						// ItemArray; an empty list writes only the base content.
						returnValue += "<PITM>" + prd.XMLStringInternal + "</PITM>";
					}
				}
				return returnValue;
			}
		}


		///<summary>
		/// returns the XML class tag 
		///</summary>
		[XmlIgnore]
		public override string XMLClassTag
		{
			get { return "ProductItems"; }
		}


		///<summary>
		/// returns the BelrimexXMLType type of class
		///</summary>
		[XmlIgnore]
		public override BelrimexXMLType GetBelriMexXMLType
		{ get { return BelrimexXMLType.ProductItems; } }
		#endregion internal XML methods
	}
}
