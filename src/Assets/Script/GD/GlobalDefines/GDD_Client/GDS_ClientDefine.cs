using System;
using GDS_ClientDefine;

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      Animation Setting 테이블 작업 리스트
	/// </summary>
	public class GDS_MouseAnimation
	{
		/// Animation Table id
		public Int32 ID;
		/// 마우스 종류
		public GDE_Mouse_Type MouseType;
		/// 옷 타입
		public Int32 Costume;
		/// E_Walk
		public String AniName_Walk;
		/// E_Walk__Frame
		public Int32 AniFrame_Walk;
		/// E_Run
		public String AniName_Run;
		/// E_Run_Frame
		public Int32 AniFrame_Run;
		/// E_Special
		public String AniName_Special;
		/// E_Special_Frame
		public Int32 AniFrame_Special;
		/// E_FloorWalk
		public String AniName_FloorWalk;
		/// E_FloorWalk_Frame
		public Int32 AniFrame_FloorWalk;
		/// E_Play
		public String AniName_Play;
		/// E_Play_Frame
		public Int32 AniFrame_Play;
		/// E_Sleep
		public String AniName_Sleep;
		/// E_Sleep_Frame
		public Int32 AniFrame_Sleep;
		/// E_Eat
		public String AniName_Eat;
		/// E_Eat_Frame
		public Int32 AniFrame_Eat;

		public string GetDebugString()
		{
			return ID.ToString() + "," + MouseType.ToString() + "," + Costume.ToString() + "," + AniName_Walk.ToString() + "," + AniFrame_Walk.ToString() + "," + AniName_Run.ToString() + "," + AniFrame_Run.ToString() + "," + AniName_Special.ToString() + "," + AniFrame_Special.ToString() + "," + AniName_FloorWalk.ToString() + "," + AniFrame_FloorWalk.ToString() + "," + AniName_Play.ToString() + "," + AniFrame_Play.ToString() + "," + AniName_Sleep.ToString() + "," + AniFrame_Sleep.ToString() + "," + AniName_Eat.ToString() + "," + AniFrame_Eat.ToString();
		}
	}
}

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      레벨 테이블 작업 리스트
	///      작업일 : 2015-09-22
	/// </summary>
	public class GDS_MouseLevel
	{
		/// ID
		public Int32 ID;
		/// 마우스 종류
		public GDE_Mouse_Type MouseType;
		/// 전력 기본값
		public Int32 Power;
		/// 레벨업 비용
		public Int32 Price;
		/// 레벨업 비용 단가
		public Int32 Price_Unit;
		/// 레벨업 비용 상승 비율
		public Int32 PriceUp_Ratio;

		public string GetDebugString()
		{
			return ID.ToString() + "," + MouseType.ToString() + "," + Power.ToString() + "," + Price.ToString() + "," + Price_Unit.ToString() + "," + PriceUp_Ratio.ToString();
		}
	}
}

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      상점 옷 치장 작업 리스트
	///      작업일 : 2015-09-18
	/// </summary>
	public class GDS_ShopCloset
	{
		/// ID
		public Int32 ID;
		/// 마우스 종류
		public GDE_Mouse_Type MouseType;
		/// 치장 타입
		public Int32 Costume;
		/// 화폐 종류
		public GDE_Currency_Type CostType;
		/// 구입 비용
		public Int32 Cost;
		/// 구입 단위 비용
		public Int32 Cost_Unit;
		/// 보상 전력 기본값
		public Int32 Buff;
		/// 착용 세트
		public Int32 IsSet;

		public string GetDebugString()
		{
			return ID.ToString() + "," + MouseType.ToString() + "," + Costume.ToString() + "," + CostType.ToString() + "," + Cost.ToString() + "," + Cost_Unit.ToString() + "," + Buff.ToString() + "," + IsSet.ToString();
		}
	}
}

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      상점 인테리어 작업 리스트
	///      작업일 : 2015-09-22
	/// </summary>
	public class GDS_ShopInterior
	{
		/// ID
		public Int32 ID;
		/// 인테리어 구분
		public GDE_Interior_Type InteriorType;
		/// 인테리어 타입
		public Int32 Costume;
		/// 화폐 종류
		public GDE_Currency_Type CostType;
		/// 화폐 비용
		public Int32 Cost;
		/// 화폐 단가
		public Int32 Cost_Unit;
		/// 보상 전력 기본값
		public Int32 Buff;
		/// 착용 세트
		public Int32 IsSet;

		public string GetDebugString()
		{
			return ID.ToString() + "," + InteriorType.ToString() + "," + Costume.ToString() + "," + CostType.ToString() + "," + Cost.ToString() + "," + Cost_Unit.ToString() + "," + Buff.ToString() + "," + IsSet.ToString();
		}
	}
}

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      상점 기타 정의
	///      작업일 : 2016-03-09
	/// </summary>
	public class GDS_ShopEtc
	{
		/// 번호
		public Int32 ID;
		/// 이름
		public String Name;
		/// 화폐 종류
		public GDE_Currency_Type CostType;
		/// 비용
		public Int32 Cost;
		/// 보상 화폐 종류
		public GDE_Currency_Type RewardType;
		/// 보상 화폐 수치
		public Int32 Reward;

		public string GetDebugString()
		{
			return ID.ToString() + "," + Name.ToString() + "," + CostType.ToString() + "," + Cost.ToString() + "," + RewardType.ToString() + "," + Reward.ToString();
		}
	}
}

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      알바 작업 리스트
	///      작업일 : 2015-09-18
	/// </summary>
	public class GDS_Arbeit
	{
		/// ID
		public Int32 ID;
		/// 마우스 종류
		public GDE_Mouse_Type MouseType;
		/// 이름
		public String Name;
		/// 보상 전력 기본값
		public Int32 Power;
		/// 보상 전력 단위 비용
		public Int32 Power_Unit;
		/// 걸리는 시간
		public Int32 Time;
		/// 비용
		public Int32 Cost;
		/// 비용 단가
		public Int32 Cost_Unit;
		/// 즉시 완료 비용 
		public Int32 AutoCost;

		public string GetDebugString()
		{
			return ID.ToString() + "," + MouseType.ToString() + "," + Name.ToString() + "," + Power.ToString() + "," + Power_Unit.ToString() + "," + Time.ToString() + "," + Cost.ToString() + "," + Cost_Unit.ToString() + "," + AutoCost.ToString();
		}
	}
}

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      투자 작업 리스트
	///      작업일 : 2015-09-22
	/// </summary>
	public class GDS_Stock
	{
		/// ID
		public Int32 ID;
		/// 마우스 종류
		public GDE_Mouse_Type MouseType;
		/// 투자 종류
		public GDE_Stock_Type StockType;
		/// 투자 이름
		public String StockName;
		/// 비용
		public Int32 Cost;
		/// 비용 단가
		public Int32 Cost_Unit;
		/// 비용 증가 비율
		public Int32 Inflation;

		public string GetDebugString()
		{
			return ID.ToString() + "," + MouseType.ToString() + "," + StockType.ToString() + "," + StockName.ToString() + "," + Cost.ToString() + "," + Cost_Unit.ToString() + "," + Inflation.ToString();
		}
	}
}

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      발전소 작업 리스트
	///      작업일 : 2015-10-01
	/// </summary>
	public class GDS_PowerStation
	{
		/// ID
		public Int32 ID;
		/// 이름
		public String Name;
		/// 획득 전력
		public Int32 Buff;
		/// 구매 비용
		public Int32 Cost;
		/// 구매 단가
		public Int32 Cost_Unit;

		public string GetDebugString()
		{
			return ID.ToString() + "," + Name.ToString() + "," + Buff.ToString() + "," + Cost.ToString() + "," + Cost_Unit.ToString();
		}
	}
}

namespace GDS_ClientDefine
{
	/// %%Class%%
	/// <summary>
	///      쿠폰 작업 리스트
	///      작업일 : 2015-10-01
	/// </summary>
	public class GDS_Cupon
	{
		/// ID
		public Int32 ID;
		/// 쿠폰명
		public String Name;
		/// 보상 화폐 종류
		public GDE_Currency_Type RewardType;
		/// 개수
		public Int32 Reward;

		public string GetDebugString()
		{
			return ID.ToString() + "," + Name.ToString() + "," + RewardType.ToString() + "," + Reward.ToString();
		}
	}
}
