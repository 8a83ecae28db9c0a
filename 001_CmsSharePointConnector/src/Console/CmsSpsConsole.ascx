<%@ Control Language="c#" AutoEventWireup="false" Inherits="CmsSharePointConnector.Console.CmsSpsConsole" %>
<%@ Register TagPrefix="cms" Namespace="Microsoft.ContentManagement.WebControls" Assembly="Microsoft.ContentManagement" %>
<%@ Register TagPrefix="console" Namespace="Microsoft.ContentManagement.WebControls.ConsoleControls" Assembly="Microsoft.ContentManagement" %>
<div class="console">
	<console:Console id="Console1" runat="server">
		<cms:PresentationModeContainer id="PresentationUnpublishedModeContainer1" runat="server" Mode="PresentationUnpublished">
			<console:PostingStatus id="PostingStatus1" runat="server" />
			<console:PostingVersionInfo id="PostingVersionInfo1" runat="server" />
			<console:PostingLockingInfo id="PostingLockingInfo1" runat="server" />
			<console:ProductionManagerAction id="ProductionManagerAction1" runat="server" />
			<console:ApprovalAssistantAction id="ApprovalAssistantAction1" runat="server" />
			<console:ResourceManagerAction id="ResourceManagerAction1" runat="server" />
			<console:PresentationPreviewAction id="PresentationPreviewAction1" runat="server" />
			<console:GoToConnectedAction id="GoToConnectedAction1" runat="server" />
			<console:CreateNewPageAction id="CreateNewPageAction1" runat="server" />
			<console:CreateConnectedPageAction id="CreateConnectedPageAction1" runat="server" />
			<console:SwitchToAuthoringReeditAction id="SwitchToAuthoringReeditAction1" runat="server" />
			<console:DeleteAction id="DeleteAction1" runat="server" />
			<console:CopyAction id="CopyAction1" runat="server" />
			<console:MoveAction id="MoveAction1" runat="server" />
			<console:SubmitAction id="SubmitAction1" runat="server" />
			<console:ApproveAction id="ApproveAction1" runat="server" />
			<console:DeclineAction id="DeclineAction1" runat="server" />
			<console:PagePropertiesAction id="PagePropertiesAction1" runat="server" />
			<console:RevisionHistoryAction id="RevisionHistoryAction1" runat="server" />
			<console:ViewRevisionByDateAction id="ViewRevisionByDateAction1" runat="server" />
			<console:ChannelPropertiesAction id="ChannelPropertiesAction1" runat="server" />
		</cms:PresentationModeContainer>
		<cms:AuthoringModeContainer id="AuthoringModeContainer1" runat="server">
			<console:AuthoringPreviewAction id="AuthoringPreviewAction1" runat="server" />
		</cms:AuthoringModeContainer>
		<cms:AuthoringModeContainer id="AuthoringNewModeContainer1" runat="server" Mode="AuthoringNew">
			<console:AuthoringSaveNewAction id="AuthoringSaveNewAction1" runat="server" />
		</cms:AuthoringModeContainer>
		<cms:AuthoringModeContainer id="AuthoringReeditModeContainer1" runat="server" Mode="AuthoringReedit">
			<console:AuthoringReeditSaveAction id="AuthoringReeditSaveAction1" runat="server" />
			<console:AuthoringReeditSaveAndExitAction id="AuthoringReeditSaveAndExitAction1" runat="server" />
		</cms:AuthoringModeContainer>
		<cms:AuthoringModeContainer id="AuthoringModeContainer2" runat="server">
			<console:AuthoringExitAction id="AuthoringExitAction1" runat="server" />
		</cms:AuthoringModeContainer>
	</console:Console>
	<console:ErrorConsole id="ErrorConsole1" runat="server">
		<cms:ErrorModeContainer id="ErrorModeContainerFailedCreate1" runat="server">
			<console:AuthoringSaveNewAction id="AuthoringSaveNewAction2" runat="server" />
			<console:BackToAuthoringAction id="BackToAuthoringAction1" runat="server" />
			<console:ExitErrorAction id="ExitErrorActionAfterFailedCreate1" runat="server" />
		</cms:ErrorModeContainer>
		<cms:ErrorModeContainer id="ErrorModeContainerOverlappedSave1" runat="server">
			<console:SaveRegardlessOverlapAction id="SaveRegardlessOverlapAction1" runat="server" />
			<console:BackToAuthoringAction id="BackToAuthoringActionAfterOverlappedSave1" runat="server" />
			<console:ViewLatestAfterOverlapSaveAction id="ViewLatestAfterOverlapSaveAction1" runat="server" />
			<console:ExitErrorAction id="ExitErrorActionAfterOverlappedSave1" runat="server" />
		</cms:ErrorModeContainer>
		<cms:ErrorModeContainer id="ErrorModeContainerFailedSave1" runat="server">
			<console:ReattemptSaveAction id="ReattemptSaveAction1" runat="server" />
			<console:BackToAuthoringAction id="BackToAuthoringActionAfterFailedSave1" runat="server" />
			<console:ExitErrorAction id="ExitErrorActionAfterFailedSave1" runat="server" />
		</cms:ErrorModeContainer>
		<cms:ErrorModeContainer id="ErrorModeContainerFailedSubmit1" runat="server">
			<console:ReattemptSubmitAction id="ReattemptSubmitAction1" runat="server" />
			<console:ExitErrorAction id="ExitErrorActionAfterFailedSubmit1" runat="server" />
		</cms:ErrorModeContainer>
		<cms:ErrorModeContainer id="ErrorModeContainerFailedApprove1" runat="server">
			<console:ReattemptApproveAction id="ReattemptApproveAction1" runat="server" />
			<console:ExitErrorAction id="ExitErrorActionAfterFailedApprove1" runat="server" />
		</cms:ErrorModeContainer>
		<cms:ErrorModeContainer id="ErrorModeContainerFailedDecline1" runat="server">
			<console:ReattemptDeclineAction id="ReattemptDeclineAction1" runat="server" />
			<console:ExitErrorAction id="ExitErrorActionAfterFailedDecline1" runat="server" />
		</cms:ErrorModeContainer>
		<cms:ErrorModeContainer id="ErrorModeContainerFailedDelete1" runat="server">
			<console:ReattemptDeleteAction id="ReattemptDeleteAction1" runat="server" />
			<console:ExitErrorAction id="ExitErrorActionAfterFailedDelete1" runat="server" />
		</cms:ErrorModeContainer>
	</console:ErrorConsole>
</div>
