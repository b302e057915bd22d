/*
 * Builds the ranking gacha prize tables from a GlobalRankingGotyaInfo packet, with one
 * ProductGroup per roulette type that holds its point cost and products. init's first pass must
 * create the groups before the second pass adds products to them by roulette type. Within a group,
 * a product can be found by its product number through a dictionary, or by insertion order through
 * a list that grows in step with it.
 */
using System.Collections.Generic;

public class GlobalRankingGotyaData
{
	protected Dictionary<GlobalRankingDefine.eRouletteType,ProductGroup> m_productGroupList = new Dictionary<GlobalRankingDefine.eRouletteType,ProductGroup>();

	public ProductGroup GetGroupData( GlobalRankingDefine.eRouletteType eType)
	{
		// Throws KeyNotFoundException for a roulette type that the last packet did not contain.
		return m_productGroupList[eType];
	}

	public void init( NetRecive.GlobalRankingGotyaInfo packet )
	{
		m_productGroupList.Clear();
		
		for (int j = 0; j < packet.groupList.Length; j++)
		{
			// Roulette types from the server start at 1: 1 maps to SpecialGotya, 2 to NormalGotya
			// and 3 to Trade.
			GlobalRankingDefine.eRouletteType eType = (GlobalRankingDefine.eRouletteType)( packet.GetRouletteType(j) - 1 ); 

			ProductGroup group = new ProductGroup();
			group.m_deductPoint = packet.GetDeductPoint(j);



			m_productGroupList.Add( eType, group );
		}

		// ガチャの中身
		for(int i = 0; i < packet.productList.Length; i++)
		{
			GlobalRankingDefine.eRouletteType eType = (GlobalRankingDefine.eRouletteType)( packet.GetProductRouletteType(i) - 1 );

			Product product = new Product();
			product.m_productNo = packet.GetProductNo(i);
			product.m_productCount = packet.GetProductCount(i);
			product.m_productName = packet.GetProductName(i);
			product.m_productImageUrl = packet.GetProductImageUrl(i);
			product.m_productType = packet.GetProductType(i);
			
			// This indexer throws for a product whose roulette type had no group in the packet.
			m_productGroupList[eType].AddProduct( product );
			
		}
	}

	//--- 内部テーブル
	protected void _ReleaseData()
	{
		// Looks up groups by casting 0 up to Count-1 to eRouletteType.
		for( int i = 0; i < m_productGroupList.Count; i++)
		{
			m_productGroupList[(GlobalRankingDefine.eRouletteType)i].ReleaseData();
		}
		m_productGroupList.Clear();
	}


	//--------------------------------------------
	/// <summary>
	/// definition class
	/// </summary>
	//--------------------------------------------
	public class ProductGroup
	{
		public int m_deductPoint;
		
		protected Dictionary<int, Product> m_ProductList = new Dictionary<int, Product>();
		
		protected List<Product> m_ProductIndexList = new List<Product>();

		public void AddProduct( Product product )
		{
			// A duplicate product number makes Dictionary.Add throw before the list is added to,
			// so both collections keep the same size.
			m_ProductList.Add( product.m_productNo ,product );
			m_ProductIndexList.Add( product );
		}

		public Product GetProductByID(int productNo)
		{
			return m_ProductList[productNo];
		}
		public Product GetProductByIndex(int index)
		{
			return m_ProductIndexList[index];
		}
		public int GetProductIndexByID( int productNo  )
		{
			for( int i = 0, nb = m_ProductIndexList.Count; i < nb; i++)
			{
				if( m_ProductIndexList[i].m_productNo == productNo )
					return i;
			}
			// Returns -1 when no product in this group has that number.
			return -1;
		}
		
		public void ReleaseData()
		{
			m_ProductList.Clear();
			m_ProductIndexList.Clear();
		}

		public int GetProductCount()
		{
			return m_ProductIndexList.Count;
		}
	}

	public class Product
	{
		public int m_productNo;
		public int m_productCount;
		public string m_productName;
		public string m_productImageUrl;
		public int m_productType;
	}

};
