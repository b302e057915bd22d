/*
 * Point gotya holder that has only the inherited active flag, which UpdateServerData sets from the
 * server packet.
 */
using UnityEngine;
using static CRSystem.EventData;

public class EventPointGotyaDataBase : EventDataBaseBase
{
}
