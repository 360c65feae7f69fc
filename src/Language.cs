/*
 * Holds the game's interface strings in two tables, Spanish and English, keyed by the same ids,
 * and hands out the string that matches the user's language setting. Awake fills both tables and
 * publishes the component through the static instance, so screens can reach it without a
 * reference, but they must ask only after Awake has run. GetText(string) returns one string for a
 * key. The array overload writes straight into text meshes, using each mesh's GameObject name as
 * the key. Which table is used is decided on every call from GameController's user language, so a
 * language change takes effect on the next lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Language : MonoBehaviour
{
	public tk2dTextMesh[] texts;
	/// <summary>
	/// Set in Awake. If more than one Language awakes, the last assignment wins and the earlier
	/// component's tables are no longer reached through it.
	/// </summary>
	public static Language instance;
	public LocalizeText locText;


	/// <summary>
	/// Filled only in Awake, not at construction, so it is empty until Awake runs and any lookup
	/// before then throws KeyNotFoundException.
	/// </summary>
	public Dictionary<string,string> spanishDic = new Dictionary<string, string>();
	/// <summary>
	/// Must carry every key the Spanish table has. GetText picks a single table with no fallback,
	/// so a key present in only one table throws once the other language is active.
	/// </summary>
	public Dictionary<string,string> englishDic = new Dictionary<string, string>();
	/// <summary>
	/// Dictionary.Add throws ArgumentException on a repeated key. Adding the same id twice to one
	/// table therefore stops Awake partway and leaves the remaining strings unloaded.
	/// </summary>
	void Awake()
	{
		// Assigned before the tables are filled, which is harmless because nothing here reads it.
		// Components that read it from Start find the filled tables, since Unity runs Awake first
		// for objects loaded together.
		instance=this;

		spanishDic.Add("txtTapToRide","Tap para Montar!");
		spanishDic.Add("txtMyStuff","Mis Cosas");
		spanishDic.Add("txtShop","Tienda");
		spanishDic.Add("txtMeters","Metros");
		spanishDic.Add("txtLoader","Cargando...");

		spanishDic.Add("txtSelect","ELEGIR");
		spanishDic.Add("txtSelected","EN USO");

		spanishDic.Add("txtSettingsTitle","AJUSTES");
		spanishDic.Add("txtFx","Sonidos FX");
		spanishDic.Add("txtMusic","Musica");

		spanishDic.Add("txtShopTitle","TIENDA");
		spanishDic.Add("txtYourCoins","Tus Monedas");

		spanishDic.Add("txtStarTitle","PREMIOS");
		spanishDic.Add("txtStop","Frenar");

		spanishDic.Add("txtSummaryTitle","RESUMEN");
		spanishDic.Add("txtAchievements","LOGROS");
		spanishDic.Add("txtRideAgain","MONTAR OTRA VEZ!");
		spanishDic.Add("txtYes","SI");
		spanishDic.Add("txtCollect","COLECTAR");

		spanishDic.Add("txtGiftTittle","PREMIO");

		spanishDic.Add("txtPurchase","COMPRA");
		// Ends with a space, and txtCoins starts with one. Joining this string, a number such as
		// 300 and txtCoins gives "Quieres comprar este producto por 300 monedas".
		spanishDic.Add("txtPurchaseDes","Quieres comprar este producto por ");
		spanishDic.Add("txtCoins"," monedas");

		spanishDic.Add("txtNotEnought","INSUFICIENTE");
		spanishDic.Add("txtNotEnoughtDes","No hay monedas suficientes. Quieres comprar?");

		spanishDic.Add("txtError","OUCH!");
		spanishDic.Add("txtErrorDes","Hubo un problema con la conexion. Intenta en unos segundos.");

		// The same literal title appears in both tables, as do txtError and txtFbTitle, yet each
		// table still needs its own entry for lookups to succeed.
		spanishDic.Add("txtPost","UUUHUUU!!!");
		spanishDic.Add("txtPostDes","Tu Tweet se ha publicado con exito!");

		spanishDic.Add("txtTwitter","Twitter");
		spanishDic.Add("txtTwitterConnected","Te has conectado con Twitter exitosamente!");
		// This key lacks the txt prefix the other ids use. Lookups must spell it exactly, because
		// the default comparer treats keys as case-sensitive.
		spanishDic.Add("postUpdate","Estoy jugando @DemoCowboyGame .Esta increible! Descargalo! http://download.example/game");
		spanishDic.Add("txtPostImage","Se subio la imagen a Twitter exitosamente!!");

		// The trailing space leaves room for a value appended after it. txtHorseRider has no
		// leading space, so whatever goes between the two must supply its own.
		spanishDic.Add("txtBeat","Supera mi record de ");
		spanishDic.Add("txtHorseRider","en @DemoCowboyGame");

		spanishDic.Add("txtCoinReward","Has ganado");
		spanishDic.Add("txtBarrelDes","Usalo para volar aun mas lejos y conseguir mas puntos!");
		spanishDic.Add("txtSpecialDes","Has ganado un elemento especial. Ve a 'Mis Cosas' para poder usarlo!");
		spanishDic.Add("txtDinDes","Usala para volar un poco mas lejos y conseguir mas puntos!");

		spanishDic.Add("txtExit","Quieres irte?");
		spanishDic.Add("txtExitDes","Estas seguro que quieres irte?");

		spanishDic.Add("txtPush","Ven Vaquero! Cabalga y se el mas buscado del pueblo");

		spanishDic.Add("txtBuyTut","Puedes comprar objetos para tu jinete.Solo ve al boton 'Mis Cosas'");
		spanishDic.Add("txtCharTut","Desliza tu dedo sobre la pantalla para controlar a tu jinete!");
		spanishDic.Add("txtTiltTut","Inclina tu dispositivo para controlar a tu jinete en el aire!");
		spanishDic.Add("txtStarTut","Colleciona las estrellas del comisario para ganar increibles premios!");
		spanishDic.Add("txtPicTut","Saca fotos y compartelas en Twitter para reirnos todos!");
		spanishDic.Add("txtSkipAgain","Saltar otra vez");
		spanishDic.Add("txtTutTitle","TUTORIAL");

		spanishDic.Add("txtReviewTitle","Puntar Horse Rider Rush!");
		spanishDic.Add("txtReview","Te gustaria darnos 5 estrellas por el juego?");

		spanishDic.Add("txtShare","COMPARTIR");
		spanishDic.Add("txtUseIt","Usa el boton");
		spanishDic.Add("txtTakePic","Para sacar fotos y compartirlas");
		spanishDic.Add("txtFacebookPicPost","Mira la foto de mi Jinete! #HorseRiderRush Descargalo! http://download.example/game");


		spanishDic.Add("txtFbTitle","FACEBOOK");
		spanishDic.Add("txtFbDes","Te gustaria ayudarnos a difundir este juego compartiendolo en tu muro?");
		spanishDic.Add("txtPlayHorseRider","Ayudame a difundir este gran juego! #HorseRiderRush");
		spanishDic.Add("txtPlayHorseRiderCaption","El mejor juego de Android!");

		spanishDic.Add("txtGetFreeCoins","MONEDAS GRATIS");
		spanishDic.Add("txtGetFreeCoinsTitle","Monedas Gratis");
		// The 500 here is plain text, not a value read from code. It has to be edited by hand in
		// both tables to change.
		spanishDic.Add("txtGetFreeCoinsDes","Mira un video hasta el final para recibir 500 monedas!Si te gusta el juego puedes instalarlo.");
		spanishDic.Add("txtGetFreeCoinsSkipped","Video Saltado");
		spanishDic.Add("txtGetFreeCoinsSkippedDes","Has saltado el video. Para poder tener la recompenza debes mirarlo hasta el final.");
		spanishDic.Add("txtGetFreeCoinsDone","Recompenza!");
		spanishDic.Add("txtGetFreeCoinsDoneDes","Por haber visto el video hasta el final te hemos agregado 500 monedas!");
		spanishDic.Add("txtNoVideo","Lo sentimos pero no hay videos disponibles, intenta mas tarde.");
		spanishDic.Add("txtReplay","VER REPETICION");
		spanishDic.Add("txtFriends","AMIGOS");
		spanishDic.Add("txtConnectToFB","Conectarse a FB");
		spanishDic.Add("txtInvite","INVITAR");
		spanishDic.Add("txtCPTitle","PERMISOS");
		spanishDic.Add("txtCPDes","Para poder enviar tu puntaje a Facebook y que tus amigos los vean, debes aceptar ambos permisos. Aceptas?");

		spanishDic.Add("txtMathUpTitle","MUNDOHONGO");
		spanishDic.Add("txtMathUpDes","Quieres descargar el nuevo juego MundoHongo? Juega con tus amigos!");

		// English entries are added in a different order from the Spanish ones. Order does not
		// matter for lookup, only that each key appears exactly once in this table.
		englishDic.Add("txtMathUpTitle","MundoHongo");
		englishDic.Add("txtMathUpDes","Would you like to download the new game MundoHongo? Play with friends!");
		englishDic.Add("txtCPTitle","PERMISSIONS");
		englishDic.Add("txtCPDes","To submit your score to Facebook and let your friends see them, you must accept both permits. Accept?");
		englishDic.Add("txtInvite","INVITE");
		englishDic.Add("txtFriends","FRIENDS");
		englishDic.Add("txtConnectToFB","Connect to FB");
		englishDic.Add("txtNoVideo","Sorry but we don't have any video right now, try later.");
		englishDic.Add("txtGetFreeCoinsSkipped","Video Skipped");
		englishDic.Add("txtGetFreeCoinsSkippedDes","You skipped the video. To have the reward you need to watch unitl the end.");
		englishDic.Add("txtGetFreeCoinsDone","Reward!");
		englishDic.Add("txtGetFreeCoinsDoneDes","Having seen the video until the end we've added you 500 coins!");
		englishDic.Add("txtGetFreeCoins","GET FREE COINS");
		englishDic.Add("txtGetFreeCoinsTitle","FREE COINS");
		englishDic.Add("txtGetFreeCoinsDes","Watch a video until the end to get 500 coins! If you liked the video you can install it.");
		englishDic.Add("txtPlayHorseRider","Help me to spread this amazing game! #HorseRiderRush");
		englishDic.Add("txtPlayHorseRiderCaption","Best runner game EVER!");
		englishDic.Add("txtFbTitle","FACEBOOK");
		englishDic.Add("txtFbDes","Would you like to spread this game in your wall?");
		englishDic.Add("txtFacebookPicPost","Look my Rider picture! #HorseRiderRush Download it! http://download.example/game");

		englishDic.Add("txtPush","Come and show the world how good you re riding,Come and ride!");

		englishDic.Add("txtUseIt","Use the button");
		englishDic.Add("txtTakePic","To take pictures and share them");
		englishDic.Add("txtShare","SHARE");
		englishDic.Add("txtTutTitle","TUTORIAL");

		englishDic.Add("txtTapToRide","Tap to Ride!");
		englishDic.Add("txtMyStuff","My Stuff");
		englishDic.Add("txtShop","Shop");
		englishDic.Add("txtMeters","Meters");
		englishDic.Add("txtLoader","Loading...");
		
		englishDic.Add("txtSelect","CHOOSE");
		englishDic.Add("txtSelected","SELECTED");
		
		englishDic.Add("txtSettingsTitle","SETTINGS");
		englishDic.Add("txtFx","Sounds FX");
		englishDic.Add("txtMusic","Music");
		
		englishDic.Add("txtShopTitle","SHOP");
		englishDic.Add("txtYourCoins","Your Coins");
		
		englishDic.Add("txtStarTitle","REWARDS");
		englishDic.Add("txtStop","Stop");
		
		englishDic.Add("txtSummaryTitle","SUMMARY");
		englishDic.Add("txtAchievements","ACHIEVEMENTS");
		englishDic.Add("txtRideAgain","RIDE AGAIN!");
		englishDic.Add("txtYes","YES");
		englishDic.Add("txtCollect","COLLECT");
		
		englishDic.Add("txtGiftTittle","REWARD");
		
		englishDic.Add("txtPurchase","PURCHASE");
		englishDic.Add("txtPurchaseDes","Do you want to buy this item for ");
		englishDic.Add("txtCoins"," coins");
		
		englishDic.Add("txtNotEnought","NOT ENOUGHT");
		englishDic.Add("txtNotEnoughtDes","Not enough coins. Do you want to buy?");
		
		englishDic.Add("txtError","OUCH!");
		englishDic.Add("txtErrorDes","There was a problem with the connection. Try in a few seconds.");
		
		englishDic.Add("txtPost","UUUHUUU!!!");
		englishDic.Add("txtPostDes","Your Post has been published successfully!");
		
		englishDic.Add("txtTwitterConnected","You have successfully connected to Twitter!");
		englishDic.Add("postUpdate","I'm playing @DemoCowboyGame .It's Awesome! Download it! http://download.example/game");
		englishDic.Add("txtPostImage","Picture successfully posted to Twitter!!");
		englishDic.Add("txtBeat","Beat my ride of ");
		englishDic.Add("txtHorseRider","in @DemoCowboyGame");
		
		englishDic.Add("txtCoinReward","You won");
		englishDic.Add("txtBarrelDes","Use it to fly even further and get more points!");
		englishDic.Add("txtSpecialDes","You won a special item. Go to 'My Stuff' to use it!");
		englishDic.Add("txtDinDes","Use it to fly a little further and get more points!");
		
		englishDic.Add("txtExit","Wanna Go?");
		englishDic.Add("txtExitDes","Are you sure you want to quit?");
		englishDic.Add("txtBuyTut","You can buy items for your rider. Just go to 'My Stuff'!");
		englishDic.Add("txtCharTut","Swipe over the screen to control your rider!");
		englishDic.Add("txtTiltTut","Tilt your device to control your rider while is in the air!");
		englishDic.Add("txtStarTut","Collect the sheriff's stars to earn items!");
		englishDic.Add("txtPicTut","Take pictures and share them on Twitter so we can laugh all!");
		englishDic.Add("txtSkipAgain","Skip Again");
		
		englishDic.Add("txtReviewTitle","Rate Horse Rider Rush!");
		englishDic.Add("txtReview","Would you like to rate Horse Rider Rush with 5 stars?");
		
		englishDic.Add("txtTwitter","TWITTER");
		
		englishDic.Add("txtReplay","WATCH REPLAY");
	}

	/// <summary>
	/// Delegates entirely to GameController and changes no table here; GetText reads the language
	/// setting on each call.
	/// </summary>
	public void ChangeLanguage()
	{
		GameController.instance.ChangeLanguage();
	}

	/// <summary>
	/// Picks the table on each call. Exactly "es" selects Spanish, while any other value, including
	/// null, an empty string or "ES", falls back to English. A key missing from the chosen table
	/// throws KeyNotFoundException from the dictionary indexer.
	/// </summary>
	public string GetText(string key)
	{
		string returnText="TEXT NOT FOUND";
		if(GameController.instance.userInfo.Language=="es")
		{
			returnText = spanishDic[key];
		}
		else
		{
			returnText = englishDic[key];
		}
		
		return returnText;
	}

	/// <summary>
	/// Localizes each mesh in place, with the mesh's GameObject name as the key: a mesh named
	/// txtShop shows "Tienda" under "es" and "Shop" otherwise. The language is re-read for each
	/// mesh. A null array throws at the foreach, and an empty one changes nothing.
	/// </summary>
	public string GetText(tk2dTextMesh[] screentexts)
	{
		string returnText="TEXT NOT FOUND";

		foreach(tk2dTextMesh tmesh in screentexts)
		{
			if(GameController.instance.userInfo.Language=="es")
			{
				tmesh.text = spanishDic[tmesh.name];
			}
			else
			{
				tmesh.text = englishDic[tmesh.name];
			}
			
			// Without Commit, the tk2d mesh keeps showing its old text.
			tmesh.Commit();
		}
		


		return returnText;
	}

}
