namespace game.sort { }
