//角色类型
public enum ACTORTYPE {
	ACTOR_ZHUJUE
}
