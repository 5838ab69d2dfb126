/*
 * Gives create, read, update and delete operations for many entity types by passing each call to
 * the shared GenericRepository, with the entity type given as the generic argument. Each GetAll
 * method turns the repository's sequence into a List, each Get and Delete method takes a Guid key,
 * and each Add and Update method passes the caller's dto through. Update methods add one step:
 * they overwrite the dto's UpdatedAt with the current local time before the write. Nothing here
 * catches exceptions or checks arguments, so persistence behaviour comes from GenericRepository.
 */
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using System.Data.SqlClient;
using Dapper;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Returns whatever the repository's Get yields for this key, with no null check or
        /// mapping, so the caller must handle the case where no row matches the id.
        /// </summary>
        public ExpenseDto GetExpenseDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ExpenseDto>(id);
        }

        /// <summary>
        /// Sets no field before inserting, so UpdatedAt and every other property reach the
        /// repository exactly as the caller left them. The update path is the only place in this
        /// class that stamps a time.
        /// </summary>
        public bool AddExpenseDto(track.domain.Entities.ExpenseDto dto)
        {
            // The bool is the repository's own result, returned unchanged; this layer adds no
            // meaning to true or false.
            return this.GenericRepository.Insert<track.domain.Entities.ExpenseDto>(dto);
        }

        /// <summary>
        /// The dto is changed in place, so the caller's object keeps the new UpdatedAt after the
        /// call returns.
        /// </summary>
        public bool UpdateExpenseDto(track.domain.Entities.ExpenseDto dto)
        {
            // The stamp is written before the repository call so the object handed to Update
            // already carries it. If Update returns false or throws, the changed value stays on
            // the caller's object, because nothing here restores it. DateTime.Now is local time: a
            // call at 14:05 on a server set to UTC+2 stores 14:05, not the UTC 12:05.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ExpenseDto>(dto);
        }

        /// <summary>
        /// Passes the Guid straight through. This layer makes no check that a row exists and does
        /// no cascade, so the outcome for an unknown id is whatever the repository's Delete returns
        /// or throws.
        /// </summary>
        public bool DeleteExpenseDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.ExpenseDto>(id);
        }

        /// <summary>
        /// ToList forces the repository's sequence to run here, inside this method, rather than
        /// later when the caller enumerates it. With no rows the result is an empty list. If the
        /// repository returned null, ToList would throw ArgumentNullException.
        /// </summary>
        public System.Collections.Generic.List<ExpenseAttachmentDto> GetAllExpenseAttachmentDto()
        {
            // Calling ToList builds a new List each time, so changes the caller makes to the
            // returned list do not affect the repository's sequence.
            return this.GenericRepository.GetAll<track.domain.Entities.ExpenseAttachmentDto>().ToList();
        }

        /// <summary>
        /// Reads one attachment row by its Guid key. A default Guid is passed on as is, with no
        /// guard at this level.
        /// </summary>
        public ExpenseAttachmentDto GetExpenseAttachmentDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ExpenseAttachmentDto>(id);
        }

        /// <summary>
        /// Nothing is stamped on insert, so an attachment saved here keeps whatever UpdatedAt value
        /// the caller set, including the type's default.
        /// </summary>
        public bool AddExpenseAttachmentDto(track.domain.Entities.ExpenseAttachmentDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.ExpenseAttachmentDto>(dto);
        }

        public bool UpdateExpenseAttachmentDto(track.domain.Entities.ExpenseAttachmentDto dto)
        {
            // A null dto throws NullReferenceException here, before the repository is reached,
            // because the property is assigned first.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ExpenseAttachmentDto>(dto);
        }

        /// <summary>
        /// Any exception from the repository, such as one raised while deleting a referenced row,
        /// reaches the caller, since there is no try block here.
        /// </summary>
        public bool DeleteExpenseAttachmentDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.ExpenseAttachmentDto>(id);
        }

        /// <summary>
        /// Loads every approval row into memory at once; the list grows with the table, because no
        /// filter or paging is applied.
        /// </summary>
        public System.Collections.Generic.List<ExpenseApprovalDto> GetAllExpenseApprovalDto()
        {
            return this.GenericRepository.GetAll<track.domain.Entities.ExpenseApprovalDto>().ToList();
        }

        /// <summary>
        /// The Guid is the only lookup key this class offers for approvals; any other kind of
        /// search has to happen outside these methods.
        /// </summary>
        public ExpenseApprovalDto GetExpenseApprovalDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ExpenseApprovalDto>(id);
        }

        /// <summary>
        /// The caller's dto goes to Insert unchanged; any key the repository generates ends up
        /// wherever Insert puts it, and this method returns only the bool.
        /// </summary>
        public bool AddExpenseApprovalDto(track.domain.Entities.ExpenseApprovalDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.ExpenseApprovalDto>(dto);
        }

        public bool UpdateExpenseApprovalDto(track.domain.Entities.ExpenseApprovalDto dto)
        {
            // Stamped with the same DateTime.Now pattern as every other Update here, so UpdatedAt
            // values from different tables can be compared directly.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ExpenseApprovalDto>(dto);
        }

        public bool DeleteExpenseApprovalDto(System.Guid id)
        {
            // Removes by key only; the dto form is not accepted, so a caller holding an object
            // must pass its Guid.
            return this.GenericRepository.Delete<track.domain.Entities.ExpenseApprovalDto>(id);
        }

        /// <summary>
        /// Materialized like the other lists: every row is read before the method returns, so the
        /// query cost falls here.
        /// </summary>
        public System.Collections.Generic.List<ChatAttachmentDto> GetAllChatAttachmentDto()
        {
            return this.GenericRepository.GetAll<track.domain.Entities.ChatAttachmentDto>().ToList();
        }

        /// <summary>
        /// Returns the repository's result directly, with no caching; two calls with the same id
        /// each go to the repository.
        /// </summary>
        public ChatAttachmentDto GetChatAttachmentDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ChatAttachmentDto>(id);
        }

        /// <summary>
        /// Inserts the dto as given; no timestamps are filled in and no defaults are applied at
        /// this level.
        /// </summary>
        public bool AddChatAttachmentDto(track.domain.Entities.ChatAttachmentDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.ChatAttachmentDto>(dto);
        }

        public bool UpdateChatAttachmentDto(track.domain.Entities.ChatAttachmentDto dto)
        {
            // Runs even when the dto's other fields are unchanged, so calling Update again on the
            // same object still moves UpdatedAt forward.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ChatAttachmentDto>(dto);
        }

        public bool DeleteChatAttachmentDto(System.Guid id)
        {
            // Delete takes the same Guid that GetChatAttachmentDto reads by, so a key read back
            // from Get can be passed straight in.
            return this.GenericRepository.Delete<track.domain.Entities.ChatAttachmentDto>(id);
        }

        /// <summary>
        /// Returns participant rows from every conversation together, because
        /// GenericRepository.GetAll takes no argument to narrow the set.
        /// </summary>
        public System.Collections.Generic.List<ChatConversationParticipantDto> GetAllChatConversationParticipantDto()
        {
            return this.GenericRepository.GetAll<track.domain.Entities.ChatConversationParticipantDto>().ToList();
        }

        /// <summary>
        /// The key is the participant row's own Guid, the same value Delete and Get use for this
        /// type.
        /// </summary>
        public ChatConversationParticipantDto GetChatConversationParticipantDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ChatConversationParticipantDto>(id);
        }

        public bool AddChatConversationParticipantDto(track.domain.Entities.ChatConversationParticipantDto dto)
        {
            // Insert passes the repository's bool straight through; a false result is not turned
            // into an exception.
            return this.GenericRepository.Insert<track.domain.Entities.ChatConversationParticipantDto>(dto);
        }

        public bool UpdateChatConversationParticipantDto(track.domain.Entities.ChatConversationParticipantDto dto)
        {
            // Overwrites any UpdatedAt the caller set; a value supplied by the caller is always
            // replaced before the write.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ChatConversationParticipantDto>(dto);
        }

        public bool DeleteChatConversationParticipantDto(System.Guid id)
        {
            // As with every Delete here, the bool comes straight from the repository and no
            // follow-up read checks it.
            return this.GenericRepository.Delete<track.domain.Entities.ChatConversationParticipantDto>(id);
        }

        /// <summary>
        /// Each call gives a fresh list, so two calls can return different contents if rows change
        /// between them.
        /// </summary>
        public System.Collections.Generic.List<ChatConversationDto> GetAllChatConversationDto()
        {
            return this.GenericRepository.GetAll<track.domain.Entities.ChatConversationDto>().ToList();
        }

        /// <summary>
        /// Reads one conversation by Guid; its participants or messages are not loaded by this
        /// call.
        /// </summary>
        public ChatConversationDto GetChatConversationDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ChatConversationDto>(id);
        }

        public bool AddChatConversationDto(track.domain.Entities.ChatConversationDto dto)
        {
            // Insert gets the caller's object itself, not a copy made here, so any change the
            // repository makes to it is visible to the caller.
            return this.GenericRepository.Insert<track.domain.Entities.ChatConversationDto>(dto);
        }

        public bool UpdateChatConversationDto(track.domain.Entities.ChatConversationDto dto)
        {
            // The stamp step is the only code in this class that changes a dto; the Get and Add
            // paths leave objects untouched.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ChatConversationDto>(dto);
        }

        public bool DeleteChatConversationDto(System.Guid id)
        {
            // Deletes only the conversation row named by the key; this method issues no other
            // deletes.
            return this.GenericRepository.Delete<track.domain.Entities.ChatConversationDto>(id);
        }

        /// <summary>
        /// The whole message table is read into one list with no ordering applied here, so order
        /// depends on the repository.
        /// </summary>
        public System.Collections.Generic.List<ChatMessageDto> GetAllChatMessageDto()
        {
            return this.GenericRepository.GetAll<track.domain.Entities.ChatMessageDto>().ToList();
        }

        /// <summary>
        /// Repository lookup by primary Guid; a null return is passed on unchanged.
        /// </summary>
        public ChatMessageDto GetChatMessageDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ChatMessageDto>(id);
        }

        public bool AddChatMessageDto(track.domain.Entities.ChatMessageDto dto)
        {
            // Insert result is returned as is; the method does not read the row back after
            // writing.
            return this.GenericRepository.Insert<track.domain.Entities.ChatMessageDto>(dto);
        }

        public bool UpdateChatMessageDto(track.domain.Entities.ChatMessageDto dto)
        {
            // Reads of a message after this call show the new UpdatedAt only if the repository's
            // Update writes that property.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ChatMessageDto>(dto);
        }

        public bool DeleteChatMessageDto(System.Guid id)
        {
            // Delete by Guid, with no soft-delete flag set here; the repository call is the only
            // action.
            return this.GenericRepository.Delete<track.domain.Entities.ChatMessageDto>(id);
        }

        /// <summary>
        /// Every read-receipt row is returned together, so the list can grow large if many rows
        /// accumulate.
        /// </summary>
        public System.Collections.Generic.List<ChatMessageReadDto> GetAllChatMessageReadDto()
        {
            return this.GenericRepository.GetAll<track.domain.Entities.ChatMessageReadDto>().ToList();
        }

        /// <summary>
        /// Lookup by the receipt row's own Guid, passed through unchanged.
        /// </summary>
        public ChatMessageReadDto GetChatMessageReadDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ChatMessageReadDto>(id);
        }

        public bool AddChatMessageReadDto(track.domain.Entities.ChatMessageReadDto dto)
        {
            // Inserting a row whose key already exists is not guarded here; the repository's
            // result or exception is what the caller sees.
            return this.GenericRepository.Insert<track.domain.Entities.ChatMessageReadDto>(dto);
        }

        public bool UpdateChatMessageReadDto(track.domain.Entities.ChatMessageReadDto dto)
        {
            // Same in-place stamp as the other Update methods, done before the repository call so
            // the write includes it.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ChatMessageReadDto>(dto);
        }

        public bool DeleteChatMessageReadDto(System.Guid id)
        {
            // The bool reports only what the repository returned; it does not confirm a row was
            // found.
            return this.GenericRepository.Delete<track.domain.Entities.ChatMessageReadDto>(id);
        }

        /// <summary>
        /// Loads the full capacity log with no date range; callers wanting a window must filter the
        /// returned list themselves.
        /// </summary>
        public System.Collections.Generic.List<AccessZoneCapacityLogDto> GetAllAccessZoneCapacityLogDto()
        {
            return this.GenericRepository.GetAll<track.domain.Entities.AccessZoneCapacityLogDto>().ToList();
        }

        public AccessZoneCapacityLogDto GetAccessZoneCapacityLogDto(System.Guid id)
        {
            // Get by Guid returns the repository object directly, with no conversion or defaults
            // applied.
            return this.GenericRepository.Get<track.domain.Entities.AccessZoneCapacityLogDto>(id);
        }

        public bool AddAccessZoneCapacityLogDto(track.domain.Entities.AccessZoneCapacityLogDto dto)
        {
            // Log rows are inserted as passed, with no time field set by this layer.
            return this.GenericRepository.Insert<track.domain.Entities.AccessZoneCapacityLogDto>(dto);
        }

        public bool UpdateAccessZoneCapacityLogDto(track.domain.Entities.AccessZoneCapacityLogDto dto)
        {
            // UpdatedAt is the only field this method sets; all other fields must be prepared by
            // the caller.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.AccessZoneCapacityLogDto>(dto);
        }

        public bool DeleteAccessZoneCapacityLogDto(System.Guid id)
        {
            // Removes a single log entry by key; no range deletion is offered here.
            return this.GenericRepository.Delete<track.domain.Entities.AccessZoneCapacityLogDto>(id);
        }

        public System.Collections.Generic.List<AccessZoneDeviceDto> GetAllAccessZoneDeviceDto()
        {
            // Materialized into a List so the caller can count and index the rows without running
            // the query again.
            return this.GenericRepository.GetAll<track.domain.Entities.AccessZoneDeviceDto>().ToList();
        }

        public AccessZoneDeviceDto GetAccessZoneDeviceDto(System.Guid id)
        {
            // Returns the repository's object for this key with no extra lookups.
            return this.GenericRepository.Get<track.domain.Entities.AccessZoneDeviceDto>(id);
        }

        public bool AddAccessZoneDeviceDto(track.domain.Entities.AccessZoneDeviceDto dto)
        {
            // Any validation of the device row is left to the repository or to the caller.
            return this.GenericRepository.Insert<track.domain.Entities.AccessZoneDeviceDto>(dto);
        }

        public bool UpdateAccessZoneDeviceDto(track.domain.Entities.AccessZoneDeviceDto dto)
        {
            // The local-time stamp matches the other Update methods; a caller comparing it with
            // UTC values must convert it first.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.AccessZoneDeviceDto>(dto);
        }

        public bool DeleteAccessZoneDeviceDto(System.Guid id)
        {
            // The Guid goes to Delete as received; Guid.Empty is not rejected here.
            return this.GenericRepository.Delete<track.domain.Entities.AccessZoneDeviceDto>(id);
        }

        public System.Collections.Generic.List<AccessZoneEmployeeDto> GetAllAccessZoneEmployeeDto()
        {
            // Returns every row of this type in one list, with nothing grouped or filtered here.
            return this.GenericRepository.GetAll<track.domain.Entities.AccessZoneEmployeeDto>().ToList();
        }

        public AccessZoneEmployeeDto GetAccessZoneEmployeeDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.AccessZoneEmployeeDto>(id);
        }

        /// <summary>
        /// The dto is not checked for null; a null argument goes on to Insert.
        /// </summary>
        public bool AddAccessZoneEmployeeDto(track.domain.Entities.AccessZoneEmployeeDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.AccessZoneEmployeeDto>(dto);
        }

        public bool UpdateAccessZoneEmployeeDto(track.domain.Entities.AccessZoneEmployeeDto dto)
        {
            // Null dto fails on this assignment, before any database work starts.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.AccessZoneEmployeeDto>(dto);
        }

        public bool DeleteAccessZoneEmployeeDto(System.Guid id)
        {
            // Deletes the row by key and returns the repository's bool.
            return this.GenericRepository.Delete<track.domain.Entities.AccessZoneEmployeeDto>(id);
        }

        public System.Collections.Generic.List<AccessZoneGroupDto> GetAllAccessZoneGroupDto()
        {
            // Same materializing pattern: the repository sequence is read in full before return.
            return this.GenericRepository.GetAll<track.domain.Entities.AccessZoneGroupDto>().ToList();
        }

        public AccessZoneGroupDto GetAccessZoneGroupDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.AccessZoneGroupDto>(id);
        }

        /// <summary>
        /// Insert without timestamps; values come only from the caller.
        /// </summary>
        public bool AddAccessZoneGroupDto(track.domain.Entities.AccessZoneGroupDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.AccessZoneGroupDto>(dto);
        }

        public bool UpdateAccessZoneGroupDto(track.domain.Entities.AccessZoneGroupDto dto)
        {
            // UpdatedAt is overwritten, so concurrent updates to the same row each stamp their own
            // time, and the write that finishes last decides the stored value.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.AccessZoneGroupDto>(dto);
        }

        public bool DeleteAccessZoneGroupDto(System.Guid id)
        {
            // No cascade to member rows happens in this method; only the repository call runs.
            return this.GenericRepository.Delete<track.domain.Entities.AccessZoneGroupDto>(id);
        }

        /// <summary>
        /// All article rows are loaded into memory; paging must happen in the caller.
        /// </summary>
        public System.Collections.Generic.List<ArticleDto> GetAllArticleDto()
        {
            return this.GenericRepository.GetAll<track.domain.Entities.ArticleDto>().ToList();
        }

        public ArticleDto GetArticleDto(System.Guid id)
        {
            // Lookup by key; the result may be null, as with every Get here.
            return this.GenericRepository.Get<track.domain.Entities.ArticleDto>(id);
        }

        public bool AddArticleDto(track.domain.Entities.ArticleDto dto)
        {
            // The repository decides how the article is inserted; this method only passes it on.
            return this.GenericRepository.Insert<track.domain.Entities.ArticleDto>(dto);
        }

        public bool UpdateArticleDto(track.domain.Entities.ArticleDto dto)
        {
            // The caller's article object is changed in place before the write.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ArticleDto>(dto);
        }

        public bool DeleteArticleDto(System.Guid id)
        {
            // Deleting an article here is a single repository call with no related-row work.
            return this.GenericRepository.Delete<track.domain.Entities.ArticleDto>(id);
        }

        public System.Collections.Generic.List<ArticleTypeDto> GetAllArticleTypeDto()
        {
            // Small lookup tables like this one are loaded whole, the same way as the large ones.
            return this.GenericRepository.GetAll<track.domain.Entities.ArticleTypeDto>().ToList();
        }

        public ArticleTypeDto GetArticleTypeDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ArticleTypeDto>(id);
        }

        public bool AddArticleTypeDto(track.domain.Entities.ArticleTypeDto dto)
        {
            // Insert result passes through; duplicates are not checked here.
            return this.GenericRepository.Insert<track.domain.Entities.ArticleTypeDto>(dto);
        }

        public bool UpdateArticleTypeDto(track.domain.Entities.ArticleTypeDto dto)
        {
            // Even a lookup row like this gets its UpdatedAt overwritten on every update.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ArticleTypeDto>(dto);
        }

        public bool DeleteArticleTypeDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.ArticleTypeDto>(id);
        }

        public System.Collections.Generic.List<ArticleHistoryDto> GetAllArticleHistoryDto()
        {
            // History rows are returned in full, with no ordering applied in this method.
            return this.GenericRepository.GetAll<track.domain.Entities.ArticleHistoryDto>().ToList();
        }

        public ArticleHistoryDto GetArticleHistoryDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.ArticleHistoryDto>(id);
        }

        public bool AddArticleHistoryDto(track.domain.Entities.ArticleHistoryDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.ArticleHistoryDto>(dto);
        }

        public bool UpdateArticleHistoryDto(track.domain.Entities.ArticleHistoryDto dto)
        {
            // Stamping a history row here changes its UpdatedAt in the same way as for any other
            // type.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.ArticleHistoryDto>(dto);
        }

        public bool DeleteArticleHistoryDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.ArticleHistoryDto>(id);
        }

        public System.Collections.Generic.List<DeviceAuthenticationTypeDto> GetAllDeviceAuthenticationTypeDto()
        {
            // Every authentication-type row is loaded and copied into a new List.
            return this.GenericRepository.GetAll<track.domain.Entities.DeviceAuthenticationTypeDto>().ToList();
        }

        public DeviceAuthenticationTypeDto GetDeviceAuthenticationTypeDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.DeviceAuthenticationTypeDto>(id);
        }

        public bool AddDeviceAuthenticationTypeDto(track.domain.Entities.DeviceAuthenticationTypeDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.DeviceAuthenticationTypeDto>(dto);
        }

        public bool UpdateDeviceAuthenticationTypeDto(track.domain.Entities.DeviceAuthenticationTypeDto dto)
        {
            // The stamp comes before the repository call, so the write carries the new time.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.DeviceAuthenticationTypeDto>(dto);
        }

        public bool DeleteDeviceAuthenticationTypeDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.DeviceAuthenticationTypeDto>(id);
        }

        public System.Collections.Generic.List<AuthenticationPathDto> GetAllAuthenticationPathDto()
        {
            // The full set of path rows is read into memory with no filter.
            return this.GenericRepository.GetAll<track.domain.Entities.AuthenticationPathDto>().ToList();
        }

        public AuthenticationPathDto GetAuthenticationPathDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.AuthenticationPathDto>(id);
        }

        public bool AddAuthenticationPathDto(track.domain.Entities.AuthenticationPathDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.AuthenticationPathDto>(dto);
        }

        public bool UpdateAuthenticationPathDto(track.domain.Entities.AuthenticationPathDto dto)
        {
            // Caller-supplied UpdatedAt is replaced with DateTime.Now before Update runs.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.AuthenticationPathDto>(dto);
        }

        public bool DeleteAuthenticationPathDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.AuthenticationPathDto>(id);
        }

        public System.Collections.Generic.List<AuthenticationPathDeviceDto> GetAllAuthenticationPathDeviceDto()
        {
            // Link rows between paths and devices are returned for all paths together.
            return this.GenericRepository.GetAll<track.domain.Entities.AuthenticationPathDeviceDto>().ToList();
        }

        public AuthenticationPathDeviceDto GetAuthenticationPathDeviceDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.AuthenticationPathDeviceDto>(id);
        }

        public bool AddAuthenticationPathDeviceDto(track.domain.Entities.AuthenticationPathDeviceDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.AuthenticationPathDeviceDto>(dto);
        }

        public bool UpdateAuthenticationPathDeviceDto(track.domain.Entities.AuthenticationPathDeviceDto dto)
        {
            // Same in-place timestamping as the other types in this class.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.AuthenticationPathDeviceDto>(dto);
        }

        public bool DeleteAuthenticationPathDeviceDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.AuthenticationPathDeviceDto>(id);
        }

        public System.Collections.Generic.List<CardProfileDto> GetAllCardProfileDto()
        {
            // All card profiles are loaded into one list.
            return this.GenericRepository.GetAll<track.domain.Entities.CardProfileDto>().ToList();
        }

        public CardProfileDto GetCardProfileDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.CardProfileDto>(id);
        }

        public bool AddCardProfileDto(track.domain.Entities.CardProfileDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.CardProfileDto>(dto);
        }

        public bool UpdateCardProfileDto(track.domain.Entities.CardProfileDto dto)
        {
            // The profile's UpdatedAt is set to local time before the write.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.CardProfileDto>(dto);
        }

        public bool DeleteCardProfileDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.CardProfileDto>(id);
        }

        public System.Collections.Generic.List<CardTypeDto> GetAllCardTypeDto()
        {
            // Card types are returned in full from the repository.
            return this.GenericRepository.GetAll<track.domain.Entities.CardTypeDto>().ToList();
        }

        public CardTypeDto GetCardTypeDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.CardTypeDto>(id);
        }

        public bool AddCardTypeDto(track.domain.Entities.CardTypeDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.CardTypeDto>(dto);
        }

        public bool UpdateCardTypeDto(track.domain.Entities.CardTypeDto dto)
        {
            // Timestamp overwritten before the repository's Update call.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.CardTypeDto>(dto);
        }

        public bool DeleteCardTypeDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.CardTypeDto>(id);
        }

        public System.Collections.Generic.List<DeviceRestrictTimeZoneDto> GetAllDeviceRestrictTimeZoneDto()
        {
            // Restriction rows for all devices are returned together.
            return this.GenericRepository.GetAll<track.domain.Entities.DeviceRestrictTimeZoneDto>().ToList();
        }

        public DeviceRestrictTimeZoneDto GetDeviceRestrictTimeZoneDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.DeviceRestrictTimeZoneDto>(id);
        }

        public bool AddDeviceRestrictTimeZoneDto(track.domain.Entities.DeviceRestrictTimeZoneDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.DeviceRestrictTimeZoneDto>(dto);
        }

        public bool UpdateDeviceRestrictTimeZoneDto(track.domain.Entities.DeviceRestrictTimeZoneDto dto)
        {
            // UpdatedAt is stamped before the write, as with the other device types.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.DeviceRestrictTimeZoneDto>(dto);
        }

        public bool DeleteDeviceRestrictTimeZoneDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.DeviceRestrictTimeZoneDto>(id);
        }

        public System.Collections.Generic.List<DeviceInbioAuthorizationDto> GetAllDeviceInbioAuthorizationDto()
        {
            // Authorization rows for all devices are read at once.
            return this.GenericRepository.GetAll<track.domain.Entities.DeviceInbioAuthorizationDto>().ToList();
        }

        public DeviceInbioAuthorizationDto GetDeviceInbioAuthorizationDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.DeviceInbioAuthorizationDto>(id);
        }

        public bool AddDeviceInbioAuthorizationDto(track.domain.Entities.DeviceInbioAuthorizationDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.DeviceInbioAuthorizationDto>(dto);
        }

        public bool UpdateDeviceInbioAuthorizationDto(track.domain.Entities.DeviceInbioAuthorizationDto dto)
        {
            // The stamp stays on the object even if the repository returns false.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.DeviceInbioAuthorizationDto>(dto);
        }

        public bool DeleteDeviceInbioAuthorizationDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.DeviceInbioAuthorizationDto>(id);
        }

        public System.Collections.Generic.List<DeviceInbioConfigurationDto> GetAllDeviceInbioConfigurationDto()
        {
            // Configuration rows are returned for every device in one list.
            return this.GenericRepository.GetAll<track.domain.Entities.DeviceInbioConfigurationDto>().ToList();
        }

        public DeviceInbioConfigurationDto GetDeviceInbioConfigurationDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.DeviceInbioConfigurationDto>(id);
        }

        public bool AddDeviceInbioConfigurationDto(track.domain.Entities.DeviceInbioConfigurationDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.DeviceInbioConfigurationDto>(dto);
        }

        public bool UpdateDeviceInbioConfigurationDto(track.domain.Entities.DeviceInbioConfigurationDto dto)
        {
            // The stamp is set in place before the configuration row is written.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.DeviceInbioConfigurationDto>(dto);
        }

        public bool DeleteDeviceInbioConfigurationDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.DeviceInbioConfigurationDto>(id);
        }

        public System.Collections.Generic.List<DeviceInbioEventDto> GetAllDeviceInbioEventDto()
        {
            // The event table is read in full, so large event histories load entirely into memory.
            return this.GenericRepository.GetAll<track.domain.Entities.DeviceInbioEventDto>().ToList();
        }

        public DeviceInbioEventDto GetDeviceInbioEventDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.DeviceInbioEventDto>(id);
        }

        public bool AddDeviceInbioEventDto(track.domain.Entities.DeviceInbioEventDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.DeviceInbioEventDto>(dto);
        }

        public bool UpdateDeviceInbioEventDto(track.domain.Entities.DeviceInbioEventDto dto)
        {
            // Event rows updated here get a fresh local UpdatedAt.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.DeviceInbioEventDto>(dto);
        }

        public bool DeleteDeviceInbioEventDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.DeviceInbioEventDto>(id);
        }

        public System.Collections.Generic.List<DeviceInbioMultiCardDto> GetAllDeviceInbioMultiCardDto()
        {
            // Returns every multi-card row, unfiltered.
            return this.GenericRepository.GetAll<track.domain.Entities.DeviceInbioMultiCardDto>().ToList();
        }

        public DeviceInbioMultiCardDto GetDeviceInbioMultiCardDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.DeviceInbioMultiCardDto>(id);
        }

        public bool AddDeviceInbioMultiCardDto(track.domain.Entities.DeviceInbioMultiCardDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.DeviceInbioMultiCardDto>(dto);
        }

        public bool UpdateDeviceInbioMultiCardDto(track.domain.Entities.DeviceInbioMultiCardDto dto)
        {
            // In-place stamp, then the repository result is returned unchanged.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.DeviceInbioMultiCardDto>(dto);
        }

        public bool DeleteDeviceInbioMultiCardDto(System.Guid id)
        {
            return this.GenericRepository.Delete<track.domain.Entities.DeviceInbioMultiCardDto>(id);
        }

        public System.Collections.Generic.List<DeviceInbioTriggerEventDto> GetAllDeviceInbioTriggerEventDto()
        {
            // Trigger-event rows are read whole into a new List.
            return this.GenericRepository.GetAll<track.domain.Entities.DeviceInbioTriggerEventDto>().ToList();
        }

        public DeviceInbioTriggerEventDto GetDeviceInbioTriggerEventDto(System.Guid id)
        {
            return this.GenericRepository.Get<track.domain.Entities.DeviceInbioTriggerEventDto>(id);
        }

        public bool AddDeviceInbioTriggerEventDto(track.domain.Entities.DeviceInbioTriggerEventDto dto)
        {
            return this.GenericRepository.Insert<track.domain.Entities.DeviceInbioTriggerEventDto>(dto);
        }

        public bool UpdateDeviceInbioTriggerEventDto(track.domain.Entities.DeviceInbioTriggerEventDto dto)
        {
            // Last Update in the class, using the same stamp-then-write order as all the others.
            dto.UpdatedAt = DateTime.Now;
            return this.GenericRepository.Update<track.domain.Entities.DeviceInbioTriggerEventDto>(dto);
        }

        public bool DeleteDeviceInbioTriggerEventDto(System.Guid id)
        {
            // Deletes by key and returns the repository's bool, with no further steps.
            return this.GenericRepository.Delete<track.domain.Entities.DeviceInbioTriggerEventDto>(id);
        }
    }
}
