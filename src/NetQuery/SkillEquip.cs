/*
 * Equips or unequips a skill on a car by sending a skillReq with the token, the account sequence,
 * skillNo, a one-based carNo and equipFlag; the reply class reads no fields.
 */
using static NetDispatcher;
using UnityEngine;

namespace NetQuery
{
	public class SkillEquip : NetQueryData
	{
		public SkillEquip()
		{
            OnSetUp("/skill/equip/", new NetRecive.SkillEquip(), eHTTPMethodType.POST);
		}
		public void Build( int skillNo, int carNo, bool bEquipped )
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
			writer.WritePropertyName("equipFlag");
			// The flag goes out as the string Y when equipping and N otherwise, not as a JSON
			// boolean.
			writer.Write(bEquipped ? "Y" : "N");
		

			writer.WriteObjectEnd();
			writer.WriteObjectEnd();
		}
		public void SetParam(int skillNo, int carNo, bool bEquipped) { Build(skillNo, carNo, bEquipped); }
	}
}

namespace NetRecive
{
	public class SkillEquip : NetReciveData
	{
		public SkillEquip()
		{
		}
		
		public enum eType
		{
			MaxCount
		}
	}
}
