namespace data {

	// キャラクターのタイプ(character.txt のタイプ列)
	public static class CharacterData {
		public const int TYPE_RARWA = 1;
	}
}
