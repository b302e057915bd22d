/*
 * Upgrades a skill on a car and reads back its new level. Build nests the token, the account
 * sequence, skillNo, a one-based carNo and skillType in a skillReq, and level returns skillLevel
 * unchanged.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class SkillUpgrade : NetQueryData
	{
		public SkillUpgrade()
		{
            OnSetUp("/skill/upgrade/", new NetRecive.SkillUpgrade(), eHTTPMethodType.POST);
		}
		
		public void Build( int skillNo, int carNo, SkillDefines.eSlotType type )
		{

	        writer.WriteObjectStart();
	        writer.WritePropertyName("skillReq");
	        writer.WriteObjectStart();

			Generic_HTTP.PushToken(writer);
			Generic_HTTP.PushAccuntSeq(writer);
		    
			writer.WritePropertyName("skillNo");
			writer.Write(skillNo);
			writer.WritePropertyName("carNo");
			writer.Write(carNo + 1);
			writer.WritePropertyName("skillType");
			// Engine slots send skillType 001 and every other slot type sends 002, as strings
			// rather than numbers.
			writer.Write(type == SkillDefines.eSlotType.Engine ? "001" : "002");
			
		    writer.WriteObjectEnd();
		    writer.WriteObjectEnd();
		    
		}
	}
}

namespace NetRecive
{
	public class SkillUpgrade : NetReciveData
	{
		public SkillUpgrade()
		{
		}
		
		public enum eType
		{
			skillLevel,
			
			MaxCount
		}

		
		public int skillLevel
		{
			get { return jsonData.GetInt(eType.skillLevel.ToString());}
		}
		public int level { get { return skillLevel; } }
	}
}
