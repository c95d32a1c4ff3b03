/*
 * Holds every piece of on-screen text as a public static string that the rest of the game reads
 * directly, and switches all of them at once to one of four languages. setLocale runs one private
 * setter that overwrites each text field, stores the chosen name and then raises langChanged so
 * listeners can redraw with the new strings. getInitialLocale decides which name to pass on first
 * start, preferring a saved setting over the device language. The text fields stay null until
 * setLocale has run once, so it must be called before any of them is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class I18n {
	/// <summary>
	/// Lookup of the language names that getInitialLocale accepts; only the keys are checked. The
	/// keys match the names of Unity's SystemLanguage values, which is how a device language such
	/// as Spanish is recognised. The "None" entry stands for no saved choice and is excluded in
	/// getInitialLocale.
	/// </summary>
	public static Dictionary<string, string> Locales = new Dictionary<string, string>() {
		{ "None",  		 "None"				},
		{ "Spanish",  	 "Spanish"  		},
		{ "English",  	 "English"  		},
		{ "Portuguese",  "Portuguese"  		},
		{ "Polish",  	 "Polish"  			}
	};

	/// <summary>
	/// Name of the language last applied by setLocale; an unrecognised request is stored as
	/// "English", so it always holds one of the four supported names.
	/// </summary>
	private static string locale = "English";

	/// <summary>
	/// APP_name and Twitter_hashTag have fixed values that no setter touches, so they are the same
	/// in every language; getScreenshotShareText splices them into the share text.
	/// </summary>
	public static string APP_name  				  = "Sugar Fever"; 
	public static string Twitter_hashTag  		  = "#sugarfever"; 

	//GameOverPanel
	public static string GameOverPanel_Best;  
	public static string GameOverPanel_Score;
	public static string GameOverPanel_Timeup;

	//AboutPanel 
	public static string AboutPanel_Title;
	public static string AboutPanel_DevelopBy;
	public static string AboutPanel_originalIdeaFrom;

	//Home
	public static string Home_buttonRemoveAds;


	//Rate Panel
	public static string RatePanel_PleaseRateTitle;
	public static string RatePanel_PleaseRate; 
	public static string RatePanel_TapStarsTip;
	public static string RatePanel_ThanksForRating;
	public static string RatePanel_Rate;
	public static string RatePanel_PopupTitle;
	public static string RatePanel_PopupText;
	public static string RatePanel_PopupYes;
	public static string RatePanel_PopupNo;
	public static string RatePanel_PopupLater;

	//Settings
	public static string SettingsPanel_SettingsTitle;
	public static string SettingsPanel_resetGameScoresTitle;
	public static string SettingsPanel_resetGameScoresQuestion;
	public static string SettingsPanel_resetGameScoresCompletedTitle;
	public static string SettingsPanel_resetGameScoresCompletedText;
	public static string SettingsPanel_language;
	public static string SettingsPanel_Restore;
	public static string SettingsPanel_Audio;
	public static string SettingsPanel_ResetGame;
	public static string SettingsPanel_RestorePurchases;
	public static string SettingsPanel_Help;
	public static string SettingsPanel_HowToPlay;

	//Purchase
	public static string Purchase_purchaseRestoreTitle;
	public static string Purchase_purchaseRestoreRestoredMsg;
	public static string Purchase_purchaseRestoreNothingMsg;
	public static string Purchase_purchaseRestoreNotConnected;
	public static string Purchase_purchaseErrorTitle;
	public static string Purchase_purchaseErrorText;

	//Remove Ads
	public static string RemoveAds_activateAdsRemovalTitle;
	public static string RemoveAds_activateAdsRemovalText;


	//Sharing
	public static string Sharing_screenshotShareTitle;
	/// <summary>
	/// Holds a template rather than final text: each setter leaves the {{points}} and {{hashTag}}
	/// placeholders in it, and getScreenshotShareText fills them in.
	/// </summary>
	public static string Sharing_screenshotShareText;

    //Combos
	public static string Combo_simpleComboText;
	public static string Combo_superComboText;

    //Tutorial
	public static string Tutorial_title;
	public static string Tutorial_tipOne;
	public static string Tutorial_tipTwo;
	public static string Tutorial_tipThree;
	public static string Tutorial_tipFour;

    //Pause
	public static string Pause_title;
	public static string Pause_text;

    //Generic
	public static string Generic_Yes;
	public static string Generic_No;

	public delegate void StringParamDelegator(string lang);
	/// <summary>
	/// Raised at the end of every setLocale call with the applied name, even when the language did
	/// not change; handlers can read the static fields directly because the setter has already run.
	/// </summary>
	public static event StringParamDelegator langChanged;

	public static  string getScreenshotShareText(int score = 0){
		return Sharing_screenshotShareText.Replace("{{points}}", score.ToString()).Replace("{{appName}}", I18n.APP_name).Replace("{{hashTag}}", I18n.Twitter_hashTag);
	}

	/// <summary>
	/// Each of the four supported names runs its setter and is stored as given. The switch compares
	/// exactly, so "english", "None" or null all land in the default branch.
	/// </summary>
	public static void setLocale(string _locale = "English"){

		switch(_locale){
			case "English":
				setEnglish();
				locale = _locale;
			break;

			case "Spanish":
				setSpanish();
				locale = _locale;
			break;

			case "Portuguese":
				setPortuguese();
				locale = _locale;
			break;

			case "Polish":
				setPolish();
				locale = _locale;
			break;

			default:
				// Any other input applies English, and locale is set to "English" rather than to
				// _locale so it never holds an unsupported name.
				setEnglish();
				locale = "English";
			break;
		}
		// Fired after the strings are replaced so handlers see the new language; the null check
		// skips it when nobody has subscribed.
		if (langChanged != null) langChanged(locale);
	
	}
		

	/// <summary>
	/// Assigns every text field. The four setters must assign the same set of fields, because a
	/// field that one setter skips keeps the text of the previously applied language, or null if
	/// none was applied.
	/// </summary>
	private static void setEnglish() {
		//GameOver Panel
		GameOverPanel_Best   			= "Best";  
		GameOverPanel_Score  			= "Score";
		GameOverPanel_Timeup  			= "Time Up!";

		//AboutPanel 
		AboutPanel_Title           		= "The team";
		AboutPanel_DevelopBy       		= "Developed by";
		AboutPanel_originalIdeaFrom		= "Based on the idea from";

		//Home
		Home_buttonRemoveAds 			= "Remove Ads";

		//Rate Panel
		RatePanel_PleaseRateTitle 		= "Help us!";
		RatePanel_PleaseRate	 		= "Please, rate this game"; 
		RatePanel_TapStarsTip			= "Tap the starts to rate. 5 maybe :) ?";
		RatePanel_ThanksForRating		= "THANKS A LOT FOR RATING!!";
		RatePanel_Rate					= "Rate";
		RatePanel_PopupTitle			= "Thanks a lot";
		RatePanel_PopupText				= "Please rate us in the store to support future updates";
		RatePanel_PopupYes				= "Yes";
		RatePanel_PopupNo				= "No";
		RatePanel_PopupLater			= "Later";

		//Settings
		SettingsPanel_SettingsTitle			= "Settings";
		SettingsPanel_resetGameScoresTitle	= "Reseting Achievements"; 
		SettingsPanel_resetGameScoresQuestion= "Are you sure you want to reset your achievements?";
		SettingsPanel_resetGameScoresCompletedTitle	= "Game Scores Reset";
		SettingsPanel_resetGameScoresCompletedText	= "Your scores and leaderboards were reset";
		SettingsPanel_language				= "Language";
		SettingsPanel_Restore				= "Restore";
		SettingsPanel_Audio					= "Audio";
		SettingsPanel_ResetGame				= "Reset Achievements";
		SettingsPanel_RestorePurchases		= "Restore Purchases";
		SettingsPanel_Help					= "Help";
		SettingsPanel_HowToPlay				= "How to play";

		//Purchase
		Purchase_purchaseRestoreTitle      	= "Restore Purchases";
		Purchase_purchaseRestoreRestoredMsg 	= "All the purchases were restored. Thanks!";
		Purchase_purchaseRestoreNothingMsg 	= "No purchases to restore";
		Purchase_purchaseRestoreNotConnected= "Please connect first";
		Purchase_purchaseErrorTitle			= "Purchase not completed";
		Purchase_purchaseErrorText			= "Your purchase was not completed."; 

		//Remove Ads
		RemoveAds_activateAdsRemovalTitle 	= "Ads Removed";
		RemoveAds_activateAdsRemovalText 		= "All the Ads are removed now. Thanks!";


		//Sharing
		Sharing_screenshotShareTitle		= "Screenshot Sharing";
		// The store links from Config are joined in when this setter runs, so a later change to
		// them shows only after the next setLocale; the {{...}} placeholders stay in for
		// getScreenshotShareText.
		Sharing_screenshotShareText			= "I just made {{points}} points in {{hashTag}}. Android (" + Config.googlePlayAPPURL + ") IOS (" + Config.iosAPPURL + ")";

		//Combos
		Combo_simpleComboText					= "Great!";
		Combo_superComboText					= "Excelent !!";

		//Tutorial
		Tutorial_title					= "How to play";
		Tutorial_tipOne					= "Touch the items you want to select";
		Tutorial_tipTwo					= "Then touch the cookie were they are to get time";
		Tutorial_tipThree				= "Put 3 or more in one go to get combo rewards!";
		Tutorial_tipFour				= "Hurry up, time is running faster and faster!";

		//Pause
		Pause_title						= "Pause";
		Pause_text						= "It's good to take a break :)";

		//Generic
		Generic_No						= "No";
		Generic_Yes						= "Yes";
	}

	/// <summary>
	/// Same field set as setEnglish, in Spanish; the share template keeps the same placeholders, so
	/// getScreenshotShareText works unchanged.
	/// </summary>
	private static void setSpanish() {
		//GameOver Panel
		GameOverPanel_Best   			= "Mejor";  
		GameOverPanel_Score  			= "Puntos";
		GameOverPanel_Timeup  			= "¡Se acabó el tiempo!";

		//AboutPanel 
		AboutPanel_Title           		= "El equipo";
		AboutPanel_DevelopBy       		= "Desarrollado por";
		AboutPanel_originalIdeaFrom		= "Desde la idea original de";

		//Home
		Home_buttonRemoveAds 			= "Quitar los anuncios";

		//Rate Panel
		RatePanel_PleaseRateTitle 		= "Ayúdanos";
		RatePanel_PleaseRate	 		= "Por favor, valora el juego"; 
		RatePanel_TapStarsTip			= "¿ 5 quizás ?";
		RatePanel_ThanksForRating		= "¡MUCHAS GRACIAS!";
		RatePanel_Rate					= "Valorar";
		RatePanel_PopupTitle			= "Muchas Gracias";
		RatePanel_PopupText				= "Por favor, ayúdanos valorando este juego en la tienda";
		RatePanel_PopupYes				= "¡Claro!";
		RatePanel_PopupNo				= "No";
		RatePanel_PopupLater			= "Luego";

		//Settings
		SettingsPanel_SettingsTitle			= "Ajustes";
		SettingsPanel_resetGameScoresTitle	= "Reiniciar Logros";
		SettingsPanel_resetGameScoresQuestion= "¿Seguro que quieres hacerlo?";
		SettingsPanel_resetGameScoresCompletedTitle	= "Reiniciar Logros";
		SettingsPanel_resetGameScoresCompletedText	= "Tus logros han sido reiniciados";
		SettingsPanel_language				= "Idioma";
		SettingsPanel_Restore				= "Reiniciar";
		SettingsPanel_Audio					= "Audio";
		SettingsPanel_ResetGame				= "Reiniciar Logros";
		SettingsPanel_RestorePurchases		= "Restaurar Compras";
		SettingsPanel_Help					= "Ayuda";
		SettingsPanel_HowToPlay				= "Cómo Jugar";

		//Purchase
		Purchase_purchaseRestoreTitle      	= "Restaurar Compras";
		Purchase_purchaseRestoreRestoredMsg	= "Todas tus compras fueron restauradas, gracias";
		Purchase_purchaseRestoreNothingMsg 	= "No tienes compras para restaurar";
		Purchase_purchaseRestoreNotConnected= "Por favor conectate y vuelve a intentarlo";
		Purchase_purchaseErrorTitle			= "Compra no completada";
		Purchase_purchaseErrorText			= "Su compra no se completó"; 

		//Remove Ads
				RemoveAds_activateAdsRemovalTitle 	= "Anuncios Eliminados";
		RemoveAds_activateAdsRemovalText 		= "Todos los anuncios han sido eliminados. Gracias";

		//Sharing
		Sharing_screenshotShareTitle		= "Comparte una captura";
		Sharing_screenshotShareText			= "He conseguido {{points}} puntos en {{hashTag}}. Android (" + Config.googlePlayAPPURL + ") IOS (" + Config.iosAPPURL + ")";

		//Combos
		Combo_simpleComboText					= "¡Genial!";
		Combo_superComboText					= "¡Excelente!";

		//Tutorial
		Tutorial_title					= "Cómo Jugar";
		Tutorial_tipOne					= "Toca los iconos que quieres seleccionar";
		Tutorial_tipTwo					= "Luego toca la galleta donde aparecen para ganar tiempo";
		Tutorial_tipThree				= "Seleciona 3 o más de una vez para ganar aun más";
		Tutorial_tipFour				= "Date prisa, el tiempo va cada vez más rápido";

		//Pause
		Pause_title						= "Pausa";
		Pause_text						= "Es bueno tomarse un descansito :)";

		//Generic
		Generic_No						= "No";
		Generic_Yes						= "Si";
	}




	/// <summary>
	/// Same field set as setEnglish, in Portuguese, with the same share placeholders.
	/// </summary>
	private static void setPortuguese() {
		//GameOver Panel
		GameOverPanel_Best   			= "Melhor";  
		GameOverPanel_Score  			= "Pontos";
		GameOverPanel_Timeup  			= "Acabou o tempo!";

		//AboutPanel 
		AboutPanel_Title           		= "A equipa";
		AboutPanel_DevelopBy       		= "Desenvolvido por";
		AboutPanel_originalIdeaFrom		= "A partir da ideia original de";

		//Home
		Home_buttonRemoveAds 			= "Remover os anúncios";

		//Rate Panel
		RatePanel_PleaseRateTitle 		= "Ajuda-nos";
		RatePanel_PleaseRate	 		= "Por favor, classifica o jogo"; 
		RatePanel_TapStarsTip			= "Escolhe o número de estrelas para classificar. Talvez 5 :) ?";
		RatePanel_ThanksForRating		= "MUITO OBRIGADO!";
		RatePanel_Rate					= "classifica";
		RatePanel_PopupTitle			= "muito obrigado";
		RatePanel_PopupText				= "Por favor, ajuda-nos classificando este jogo na loja";
		RatePanel_PopupYes				= "Claro!";
		RatePanel_PopupNo				= "Não";
		RatePanel_PopupLater			= "Mais tarde";

		//Settings
		SettingsPanel_SettingsTitle			= "Opções";
		SettingsPanel_resetGameScoresTitle	= "A reiniciar as conquistas"; 
		SettingsPanel_resetGameScoresQuestion= "Tens a certeza que queres reiniciar as conquistas?";
		SettingsPanel_resetGameScoresCompletedTitle	= "Reiniciar conquistas";
		SettingsPanel_resetGameScoresCompletedText	= "Os tuas conquistas foram reiniciadas";
		SettingsPanel_language				= "Idioma";
		SettingsPanel_Restore				= "Reinicialização";
		SettingsPanel_Audio					= "Áudio";
		SettingsPanel_ResetGame				= "Reinicia conquistas";
		SettingsPanel_RestorePurchases		= "Restaurar Compras";
		SettingsPanel_Help					= "Ajuda";
		SettingsPanel_HowToPlay				= "Como Jogar";

		//Purchase
		Purchase_purchaseRestoreTitle      	= "Restaurar Compras";
		Purchase_purchaseRestoreRestoredMsg	= "Todas as tuas compras foram restauradas, obrigado";
		Purchase_purchaseRestoreNothingMsg 	= "Não tens compras para restaurar";
		Purchase_purchaseRestoreNotConnected= "Por favor, faz o login e tenta novamente";
		Purchase_purchaseErrorTitle			= "Compra não concluída";
		Purchase_purchaseErrorText			= "A tua compra não foi concluída."; 

		//Remove Ads
		RemoveAds_activateAdsRemovalTitle 	= "Anúncios removidos";
		RemoveAds_activateAdsRemovalText 		= "Todos os anúncios foram removidos. Obrigado";

		//Sharing
		Sharing_screenshotShareTitle		= "Partilha uma captura de ecrã";
		Sharing_screenshotShareText			= "Eu acabei de fazer {{points}} pontos no {{hashTag}}. Android (" + Config.googlePlayAPPURL + ") IOS (" + Config.iosAPPURL + ")";

		//Combos
		Combo_simpleComboText					= "Bom!";
		Combo_superComboText					= "Excelente!";

		//Tutorial
		Tutorial_title					= "Como jogar";
		Tutorial_tipOne					= "Toca nas figuras que desejas seleccionar";
		Tutorial_tipTwo					= "Em seguida, toca o biscoito onde aparecem para ganhar tempo";
		Tutorial_tipThree				= "Seleciona 3 ou mais de uma vez para ganhar ainda mais tempo!";
		Tutorial_tipFour				= "Rápido, o tempo passa cada vez mais depressa!";

		//Pause
		Pause_title						= "Pausa";
		Pause_text						= "É bom fazer uma pequena pausa :)";

		//Generic
		Generic_No						= "Não";
		Generic_Yes						= "Sim";
	}





	/// <summary>
	/// Same field set as setEnglish, in Polish, with the same share placeholders.
	/// </summary>
	private static void setPolish() {
		//GameOver Panel
		GameOverPanel_Best   			= "Najlepszy";  
		GameOverPanel_Score  			= "Punkty";
		GameOverPanel_Timeup  			= "Koniec czasu!";

		//AboutPanel 
		AboutPanel_Title           		= "O nas";
		AboutPanel_DevelopBy       		= "Gra stworzona przez";
		AboutPanel_originalIdeaFrom		= "Pomysł";

		//Home
		Home_buttonRemoveAds 			= "Usuń reklamy";

		//Rate Panel
		RatePanel_PleaseRateTitle 		= "Pomóż nam!";
		RatePanel_PleaseRate	 		= "Oceń grę"; 
		RatePanel_TapStarsTip			= "Dotknij gwiazdkę żeby ocenić. Może 5 :) ?";
		RatePanel_ThanksForRating		= "Dziękujemy za Twoją ocenę!!";
		RatePanel_Rate					= "Oceń";
		RatePanel_PopupTitle			= "Dziękujemy";
		RatePanel_PopupText				= "Oceń nas proszę w sklepie aby wesprzeć dalszy rozwój tej gry";
		RatePanel_PopupYes				= "Tak";
		RatePanel_PopupNo				= "Nie";
		RatePanel_PopupLater			= "Później";

		//Settings
		SettingsPanel_SettingsTitle			= "Ustawienia";
		SettingsPanel_resetGameScoresTitle	= "Kasuję osiągnięcia"; 
		SettingsPanel_resetGameScoresQuestion= "Czy na pewno chcesz skasować swoje osiągnięcia?";
		SettingsPanel_resetGameScoresCompletedTitle	= "Punktacja skasowana";
		SettingsPanel_resetGameScoresCompletedText	= "Twoja punktacja i klasyfikacja zostały skasowane ";
		SettingsPanel_language				= "Język";
		SettingsPanel_Restore				= "Przywróć";
		SettingsPanel_Audio					= "Dźwięk";
		SettingsPanel_ResetGame				= "Skasuj osiągnięcia";
		SettingsPanel_RestorePurchases		= "Przywróć Zakupy";
		SettingsPanel_Help					= "Pomoc";
		SettingsPanel_HowToPlay				= "Jak grać";

		//Purchase
		Purchase_purchaseRestoreTitle      	= "Przywróć Zakupy";
		Purchase_purchaseRestoreRestoredMsg 	= "Wszystkie zakupy zostały przywrócone. Dziękujemy!";
		Purchase_purchaseRestoreNothingMsg 	= "Brak zakupów do przywrócenia";
		Purchase_purchaseRestoreNotConnected= "Brak połączenia";
		Purchase_purchaseErrorTitle			= "Zakupy przerwane";
		Purchase_purchaseErrorText			= "Twoje zakupy zostały przerwane."; 

		//Remove Ads
		RemoveAds_activateAdsRemovalTitle 	= "Reklamy zostały usunięte";
		RemoveAds_activateAdsRemovalText 		= "Wszystkie reklamy zostały usunięte. Dziękujemy!";

		//Sharing
		Sharing_screenshotShareTitle		= "Udostępnij zrzut ekranu";
		Sharing_screenshotShareText			= "Właśnie zdobyłem {{points}} punktów w {{hashTag}}. Android (" + Config.googlePlayAPPURL + ") IOS (" + Config.iosAPPURL + ")";

		//Combos
		Combo_simpleComboText					= "Świetnie!";
		Combo_superComboText					= "Wspaniale !!";

		//Tutorial
		Tutorial_title					= "Jak grać";
		Tutorial_tipOne					= "Dotknij elementu aby go zaznaczyć";
		Tutorial_tipTwo					= "Następnie dotknij ciasteczka w którym chcesz go umieścić";
		Tutorial_tipThree				= "Umieść 3 lub więcej naraz żeby zdobyć dodatkowe nagrody!";
		Tutorial_tipFour				= "Śpiesz się, czas ucieka coraz szybciej!";

		//Pause
		Pause_title						= "Pauza";
		Pause_text						= "Dobry moment na chwilę przerwy :)";

		//Generic
		Generic_No						= "Nie";
		Generic_Yes						= "Tak";
	}

	/// <summary>
	/// Chooses the startup language: the saved setting if it is a supported name other than "None",
	/// otherwise the device language if supported, otherwise English. For example, a setting of
	/// "None" on a device reporting Polish returns "Polish", and the same setting on a device
	/// reporting German returns "English". settingsLocale must not be null, as
	/// Dictionary.ContainsKey throws on a null key.
	/// </summary>
	public static string getInitialLocale(string settingsLocale) {
		string initLocale = "English";
		// SystemLanguage.ToString() yields the enum name, such as "Spanish", which lines up with
		// the Locales keys.
		string deviceLocale = Application.systemLanguage.ToString();

		// The "None" test is needed because "None" is itself a key in Locales. Without it, a saved
		// "None" would be returned and setLocale would turn it into English, ignoring the device
		// language.
		if(I18n.Locales.ContainsKey(settingsLocale) && settingsLocale != "None" ) {
			initLocale = settingsLocale;
		}
		else if(I18n.Locales.ContainsKey(deviceLocale)) {
			initLocale = deviceLocale;
		}
		return initLocale;
	}
}
