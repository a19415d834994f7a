/*
 * Keeps a stack of visited menu screens for back navigation. On construction it resolves the
 * message service and subscribes to five show-panel messages. Each handler pushes a Screen for its
 * menu state unless a screen with that state is already on the stack. Callers read the top with
 * Peek, remove it with Pop, or step back by dropping the top and returning the screen beneath it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScreensManager 
{
	public MessageService m_messageService;
	
	private Stack<Screen> m_stackOfVisitedScreens = new Stack<Screen>();
	public Stack<Screen> StackOfVisitedScreens
	{
		get
		{
			return m_stackOfVisitedScreens;
		}
	}

	/// <summary>
	/// A MessageService must be registered with the ServiceLocator before construction, since
	/// subscribing happens here.
	/// </summary>
	public ScreensManager()
	{
		SetUpMessageService();
	}

	public Screen RemoveScreenFromStack()
	{
		// Stack.Pop throws on an empty stack, and so does the Peek in GetLatestScreenFromStack.
		return m_stackOfVisitedScreens.Pop();
	}

	//The latest screen is the one that is shows when player presses the BackButton
	public Screen GetLatestScreenFromStack()
	{
		return m_stackOfVisitedScreens.Peek();		
	}

	public Screen GetPreviousScreenFromStack()
	{
		// Only pop when a screen remains beneath the top one, so the following Peek succeeds.
		if(m_stackOfVisitedScreens.Count > 1)
		{
			m_stackOfVisitedScreens.Pop();
			return m_stackOfVisitedScreens.Peek();
		}
		else
		{
			
			Debug.LogError("Screen stack is null, you shouldn't have been able to go 'back' in this game state");
			// Peek on an empty stack throws, so with no screen this branch does not return
			// normally after logging.
			return m_stackOfVisitedScreens.Peek();
		}
	}

	private void SetUpMessageService()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		
		m_messageService.Subscribe("SHOW_SETTINGS_PANEL", SettngsHandler);
		m_messageService.Subscribe("SHOW_LEADERBOARD_DATA", LeaderboardHandler);
		m_messageService.Subscribe("SHOW_SHOP_PANEL", ShopHandler);
		m_messageService.Subscribe("SHOW_WORKORDERS", OrderBoardHandler);
		m_messageService.Subscribe("SHOW_VEHICLE_PANEL", VehicleHandler);
	}

	#region Message Handlers

	private void SettngsHandler(params object[] a_data)
	{
		AddScreenToStack(GameState.MENU_SETTINGS);
	}
	
	private void LeaderboardHandler(params object[] a_data)
	{
		AddScreenToStack(GameState.MENU_LEADERBOARD);
	}
	
	private void ShopHandler(params object[] a_data)
	{
		AddScreenToStack(GameState.MENU_SHOP);
	}
	
	private void OrderBoardHandler(params object[] a_data)
	{
		AddScreenToStack(GameState.MENU_WORKORDER_SELECT);
	}
	
	private void VehicleHandler(params object[] a_data)
	{
		AddScreenToStack(GameState.MENU_VEHICLE_UPGRADE);
	}

	#endregion


	private void AddScreenToStack(GameState a_gameState)
	{
		if(!ContainsExistingState(a_gameState))
		{
			m_stackOfVisitedScreens.Push(new Screen(a_gameState));
		}
	}

	private bool ContainsExistingState(GameState a_gameState)
	{
		
		// Finds screens already holding this state. When one exists, FirstOrDefault returns it and
		// the Contains check reports true, which blocks a second push.
		IEnumerable<Screen> itemCollection = from screen in m_stackOfVisitedScreens where screen.m_gameState == a_gameState select screen;
		
		if (!m_stackOfVisitedScreens.Contains(itemCollection.FirstOrDefault()))
		{
			return false;
		}

		return true;
	}

	
	#region Screen
	/// <summary>
	/// A value type, so the stack stores copies. The constructor leaves OnGotoScreen null.
	/// </summary>
	public struct Screen 
	{
		public GameState m_gameState;
		public System.Action OnGotoScreen;
	
	
		public Screen(GameState a_gameState)
		{
			m_gameState = a_gameState;
			OnGotoScreen = null;
		} 
		
		public delegate void GotoScreen ();
		
		
		
	}
	
	#endregion

	

}
