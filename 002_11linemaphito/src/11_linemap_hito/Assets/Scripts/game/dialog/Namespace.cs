namespace game.dialog { }
