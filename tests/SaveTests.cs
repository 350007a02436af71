using System;
using System.IO;
using bririlin.unity.io;
using bririlin.unity.system;
using bririlin.unity.util;
using main;
using UnityEngine;
using Xunit;

// A game started with NewGame and kept with BririlinBase.SaveAll comes back through AppData.LoadGame.
public class SaveTests
{
	class Base : BririlinBase
	{
		public Base()
		{
			SendMessage("Awake");
		}
	}

	// a fresh device: its own data folder, the system data loaded, a new game in slot 0 led by character 2
	static AppData NewGame()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "saves-" + Guid.NewGuid().ToString("N"));
		var apdat = new AppData();
		apdat.LoadSystem(null);
		apdat.NewGame(0, new data.Character(2, apdat.characterSource_[2]));
		return apdat;
	}

	static AppData Restart()
	{
		var apdat = new AppData();
		apdat.LoadSystem(null);
		return apdat;
	}

	[Fact]
	public void NewGameKeptWithSaveAllLoadsBackWhole()
	{
		var apdat = NewGame();
		var parts = new game.Parts();
		parts.dataId_ = 1;
		apdat.parts_.AddElement(parts);
		var trunk = new game.Airplane();
		trunk.Init(apdat.airplaneData_[3]);
		apdat.trunkAirplanes_.AddElement(trunk);
		apdat.PatchAirplaneIds();
		apdat.strTable_.AddElement("チーム青空");
		apdat.items_[data.ItemData.ID_MONEY].stock_ = 4321;
		new Base().SaveAll();

		var loaded = Restart();
		Assert.Equal(0, (int)loaded.sysSave_.ints[SystemData.I_SAVE_DATA_EXIST_0]);
		loaded.LoadGame(0);
		Assert.Equal(1, (int)loaded.save_.ints[AppData.SECURE_INT_PLAYING]);
		Assert.Equal(1, loaded.members_.Size());
		Assert.Equal("ラルワ", loaded.GetLeader().name_);
		Assert.Same(loaded.GetLeader(), loaded.characters_[2]);
		Assert.Equal(1, loaded.airplanes_.Size());
		Assert.Same(loaded.airplanes_.ElementAt(0), loaded.sortiePlanes_[0]);
		Assert.Equal(AppData.FIRST_AIRPLANE, ((game.Airplane)loaded.airplanes_.ElementAt(0)).dataId_);
		Assert.Equal(3, ((game.Airplane)loaded.trunkAirplanes_.ElementAt(0)).dataId_);
		Assert.Equal(1, ((game.Parts)loaded.parts_.ElementAt(0)).dataId_);
		Assert.Equal(4321, loaded.items_[data.ItemData.ID_MONEY].stock_);
		Assert.Equal("チーム青空", loaded.strTable_.ElementAt(0));
		// the save before this one is kept as the backup the title offers
		Assert.NotNull(RecordStore.ReadRecord(0, SaveData.RECORD_BACKUP));
	}

	[Fact]
	public void SaveBelowLevel13HasNoTrunkAirplanes()
	{
		var apdat = NewGame();
		var trunk = new game.Airplane();
		trunk.Init(apdat.airplaneData_[3]);
		apdat.trunkAirplanes_.AddElement(trunk);
		apdat.SaveAll();
		var old = new SecureProperty(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
		old.Load(RecordStore.ReadRecord(0, SaveData.RECORD_FILE));
		old.ints[AppData.SECURE_INT_SAVELEVEL] = 12;

		var loaded = Restart();
		loaded.LoadGame(0, old.Save());
		Assert.Equal(1, loaded.airplanes_.Size());
		Assert.Equal(0, loaded.trunkAirplanes_.Size());
	}

	// the airplane images follow the airplanes' types, also when a type is swapped for another (the count unchanged)
	[Fact]
	public void AirplaneImagesFollowASwappedType()
	{
		var apdat = NewGame();
		var airplane = (game.Airplane)apdat.airplanes_.ElementAt(0);
		apdat.UpdateAirplaneImages(false);
		airplane.dataId_ = 3;
		apdat.UpdateAirplaneImages(false);
		Assert.Equal(new[] { 3 }, apdat.airplaneImages_);
		var fighter = new game.Fighter();
		fighter.Init(1, airplane, 1, null, 0, 100, 100, false, 0);
		var fighters = new java.util.Vector<object>();
		fighters.AddElement(fighter);
		airplane.dataId_ = 5;
		apdat.UpdateAirplaneImages(fighters, false);
		Assert.Equal(new[] { 5 }, apdat.airplaneImages_);
	}
}
