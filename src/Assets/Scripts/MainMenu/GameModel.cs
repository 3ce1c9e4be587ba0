//游戏模式: NORMAL 自由模式, FREE 剧情模式, CONTINUE 读取存档
public enum GameModel {
	NORMAL,
	FREE,
	CONTINUE
}
